/*
 * Builds query requests for a shared data-query service and returns its DataSet results: company
 * statements, a DuPont table, macro series, quarter-end market data, comparable companies, and
 * industry quotes with forecasts. Most methods fill a list of DataTransmission requests and pass
 * the whole list in one Query call. Each request pairs a DataSource with Expression filters and
 * sometimes a result table name. Other methods send a text command through QueryIndicate or
 * QueryMacroIndicate instead. Every query goes through one static IApp field, and
 * GetIndustryNameCodebySW yields the three industry codes that GetDataStockMarket reads from its
 * first argument.
 */
using System;
using System.Collections.Generic;
using System.Data;

using LanraVel;
using CyriTo;
using GalraNix.Entity;
using GalraNix.Helper;
using BindingType = GalraNix.Entity.BindingType;

namespace BrisaTia.Dao
{

    /// <summary>
    /// Treats two BindingType values as equal when their ID values are equal; the hash code is
    /// derived from the object's ToString() result.
    /// </summary>
    class SectorEntityComparer : IEqualityComparer<BindingType>
    {

        public bool Equals(BindingType r1, BindingType r2)
        {
            return r1.ID == r2.ID;
        }

        public int GetHashCode(BindingType obj)
        {
            return obj.ToString().GetHashCode();
        }
    }
    /// <summary>
    /// 财务报表的数据库访问类
    /// </summary>
    public class FinatialReportDao :MarshalByRefObject
    {
        /// <summary>
        /// One service instance, resolved once during type initialization and shared by every
        /// static and instance method; each query below goes through its DataQuery.
        /// </summary>
        private static IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// 获取相同公司 不同报表的数据
        /// </summary>
        /// <param name="combienType">合并类型</param>
        /// <param name="startYear">开始年份</param>
        /// <param name="endYear">结束年份</param>
        /// <param name="stockCode">股市代码</param>
        /// <returns></returns>
        public static DataSet GetFinatialReportData(string combienType, int startYear, int endYear, string stockCode)
        {

            // The range covers whole years: startYear 2018 and endYear 2020 give 2018-01-01 to
            // 2020-12-31, with both ends included by the Ge and Le conditions below. A year
            // outside 1 to 9999 makes the DateTime constructor throw before any query is sent.
            DateTime startDate = new DateTime(startYear, 1, 1);
            DateTime endDate = new DateTime(endYear, 12, 31);
            //条件拼接
            List<Expression> lstExp = new List<Expression>();
            // One filter list is used by all four requests, so security code, report type, date
            // range and combine type apply alike to every table.
            lstExp.Add(Expression.Eq("SECURITYCODE", stockCode));
            lstExp.Add(Expression.Ge("REPORTDATE", startDate));
            // Only rows whose STR_REPORTTYPE equals "年报" pass; GetFinatialReportSingleSeasonData
            // leaves this condition out.
            lstExp.Add(Expression.Eq("STR_REPORTTYPE", "年报"));
            lstExp.Add(Expression.Le("REPORTDATE", endDate));
            // combienType is matched by exact equality against COMBINETYPE.
            lstExp.Add(Expression.Eq("COMBINETYPE", combienType));
            List<DataTransmission> dataQueries = new List<DataTransmission>();

            // Each result table is named after its source: DataQuery refuses several requests without DataTableName, and
            // the readers look the tables up by source name.
            DataTransmission lirunbiaoData = new DataTransmission()
            {
                DataSource = "SPE_LIRUNBIAO",
                DataTableName = "SPE_LIRUNBIAO",
                Selector = lstExp
            };
            dataQueries.Add(lirunbiaoData);


            DataTransmission zichanfuzhaiData = new DataTransmission()
            {
                DataSource = "SPE_ZICHANFUZHAI",
                DataTableName = "SPE_ZICHANFUZHAI",
                Selector = lstExp
            };
            dataQueries.Add(zichanfuzhaiData);

            DataTransmission xianjinliuliangdanData = new DataTransmission()
            {
                DataSource = "SPE_XIANJINLIULIANG",
                DataTableName = "SPE_XIANJINLIULIANG",
                Selector = lstExp
            };
            dataQueries.Add(xianjinliuliangdanData);

            DataTransmission buchognziliaoData = new DataTransmission()
            {
                DataSource = "SPE_BUCHOGNZILIAO",
                DataTableName = "SPE_BUCHOGNZILIAO",
                Selector = lstExp
            };
            dataQueries.Add(buchognziliaoData);


            // All four requests go out in one call and come back as one DataSet, which is returned
            // as is.
            return app.DataQuery.Query(dataQueries);
        }

        /// <summary>
        /// 获取相同公司 不同报表的数据
        /// </summary>
        /// <param name="combienType">合并类型</param>
        /// <param name="startYear">开始年份</param>
        /// <param name="endYear">结束年份</param>
        /// <param name="stockCode">股市代码</param>
        /// <returns></returns>
        public DataSet GetFinatialReportDataTest(string combienType, int startYear, int endYear, string stockCode)
        {

            // Builds the same filters and the same four sources as GetFinatialReportData but sets
            // no DataTableName on any request. It is the only instance method here, so it is the
            // one member that a remoting proxy of this MarshalByRefObject can forward; the static
            // methods run in the caller's domain.
            DateTime startDate = new DateTime(startYear, 1, 1);
            DateTime endDate = new DateTime(endYear, 12, 31);
            //条件拼接
            List<Expression> lstExp = new List<Expression>();
            lstExp.Add(Expression.Eq("SECURITYCODE", stockCode));
            lstExp.Add(Expression.Ge("REPORTDATE", startDate));
            lstExp.Add(Expression.Eq("STR_REPORTTYPE", "年报"));
            lstExp.Add(Expression.Le("REPORTDATE", endDate));
            lstExp.Add(Expression.Eq("COMBINETYPE", combienType));
            List<DataTransmission> dataQueries = new List<DataTransmission>();



            DataTransmission lirunbiaoData = new DataTransmission()
            {
                DataSource = "SPE_LIRUNBIAO",
                Selector = lstExp
            };
            dataQueries.Add(lirunbiaoData);


            DataTransmission zichanfuzhaiData = new DataTransmission()
            {
                DataSource = "SPE_ZICHANFUZHAI",
                Selector = lstExp
            };
            dataQueries.Add(zichanfuzhaiData);

            DataTransmission xianjinliuliangdanData = new DataTransmission()
            {
                DataSource = "SPE_XIANJINLIULIANG",
                Selector = lstExp
            };
            dataQueries.Add(xianjinliuliangdanData);

            DataTransmission buchognziliaoData = new DataTransmission()
            {
                DataSource = "SPE_BUCHOGNZILIAO",
                Selector = lstExp
            };
            dataQueries.Add(buchognziliaoData);


            return app.DataQuery.Query(dataQueries);
        }


        /// <summary>
        /// 获取单季度财务报表数据
        /// </summary>
        /// <param name="combienType">合并类型</param>
        /// <param name="startYear">开始年份</param>
        /// <param name="endYear">结束年份</param>
        /// <param name="stockCode">股市代码</param>
        /// <returns></returns>
        public static DataSet GetFinatialReportSingleSeasonData(string combienType, int startYear, int endYear, string stockCode)
        {

            // Same whole-year range as the annual query but without the STR_REPORTTYPE condition,
            // so every report date in the range is returned, not only annual ones.
            DateTime startDate = new DateTime(startYear, 1, 1);
            DateTime endDate = new DateTime(endYear, 12, 31);
            //条件拼接
            List<Expression> lstExp = new List<Expression>();
            lstExp.Add(Expression.Eq("SECURITYCODE", stockCode));
            lstExp.Add(Expression.Ge("REPORTDATE", startDate));
            lstExp.Add(Expression.Le("REPORTDATE", endDate));
            lstExp.Add(Expression.Eq("COMBINETYPE", combienType));
            List<DataTransmission> dataQueries = new List<DataTransmission>();

            // Three requests here, reading SPE_LIRUNDAN, SPE_ZICHANFUZHAI and SPE_XIANJINLLDAN,
            // each result table named after its source. The DataSource strings decide what is
            // read, whatever the variable names say.
            DataTransmission lirunbiaoData = new DataTransmission()
            {
                DataSource = "SPE_LIRUNDAN",
                DataTableName = "SPE_LIRUNDAN",
                Selector = lstExp
            };
            dataQueries.Add(lirunbiaoData);


            DataTransmission zichanfuzhaiData = new DataTransmission()
            {
                DataSource = "SPE_ZICHANFUZHAI",
                DataTableName = "SPE_ZICHANFUZHAI",
                Selector = lstExp
            };
            dataQueries.Add(zichanfuzhaiData);

            DataTransmission xianjinliuliangdanData = new DataTransmission()
            {
                DataSource = "SPE_XIANJINLLDAN",
                DataTableName = "SPE_XIANJINLLDAN",
                Selector = lstExp
            };
            dataQueries.Add(xianjinliuliangdanData);



            return app.DataQuery.Query(dataQueries);
        }

        /// <summary>
        /// 方法描述: 获取杜邦系列表分析的主表  
        /// </summary>
        /// <param name="startYear"></param>
        /// <param name="endYear"></param>
        /// <param name="stockCode"></param>
        /// <returns></returns>
        public static DataSet GetDuPontData( int startYear, int endYear, string stockCode)
        {
            // Filters only by security code and the whole-year range, with no combine-type or
            // report-type condition; the single request sets no DataTableName.
            DateTime startDate = new DateTime(startYear, 1, 1);
            DateTime endDate = new DateTime(endYear, 12, 31);
            //条件拼接
            List<Expression> lstExp = new List<Expression>();
            lstExp.Add(Expression.Eq("SECURITYCODE", stockCode));
            lstExp.Add(Expression.Ge("REPORTDATE", startDate));
            lstExp.Add(Expression.Le("REPORTDATE", endDate));
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            DataTransmission dupontData = new DataTransmission()
            {
                DataSource = "SPE_DPAOS"
                ,Selector=lstExp
            };

            dataQueries.Add(dupontData);

            return app.DataQuery.Query(dataQueries);
        }


        /// <summary>
        /// 使用宏观库数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetGDPTMI()
        {
            //条件拼接
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            // No selector, so every row of MAC_SDCY is returned.
            DataTransmission dupontData = new DataTransmission() { DataSource = "MAC_SDCY"  };
            dataQueries.Add(dupontData);
            return app.DataQuery.Query(dataQueries);
        }


        /// <summary>
        /// 使用宏观库数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetGDPFI(string Filter)
        {

            //条件拼接
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            //获取GDP资料    MACROID IN ('EMA0290001C000000','EMA0270001C000000')  
            string[] val1 = new string[] { "EMA0290001C000000", "EMA0270001C000000" };
            List<Expression> lstExp = new List<Expression>();
            // Only the two listed MACROID values are kept from MAC_CAIZHENGSHOUZHI, while MAC_SDCY
            // is fetched without a filter.
            lstExp.Add(Expression.In("MACROID", val1));
           

            DataTransmission GDPData = new DataTransmission()
            {
                DataSource = "MAC_CAIZHENGSHOUZHI",
                 Selector=lstExp
            };
            dataQueries.Add(GDPData);




            DataTransmission GDP_GD = new DataTransmission() { DataSource = "MAC_SDCY" };
            dataQueries.Add(GDP_GD);
            // Both requests are sent together; the loop below then works on the result table
            // looked up by the name MAC_SDCY.
            DataSet ds = app.DataQuery.Query(dataQueries);
            // Select() returns a snapshot array of the rows, so removing rows from the table
            // inside the loop does not disturb the iteration.
            DataRow[] rows = ds.Tables["MAC_SDCY"].Select();
            for (int i = 0; i <rows.Length; i++)
            {
                // Characters 5 and 6 of the date formatted with Filter are tested. With Filter
                // "yyyy-MM-dd", the date 2020-01-31 gives "2020-01-31", whose Substring(5, 2) is
                // "01", so that row is removed. A format yielding fewer than seven characters
                // makes Substring throw, and a DAT_DATADATE that is not a DateTime makes the cast
                // throw.
                String dataTime = ((DateTime)rows[i]["DAT_DATADATE"]).ToString(Filter).Substring(5, 2);

                if (dataTime == "01")
                {

                    ds.Tables["MAC_SDCY"].Rows.Remove(rows[i]);


                }
            }
            // Sets every remaining row to Unchanged before the DataSet is returned, so the caller
            // sees no pending row states.
            ds.Tables["MAC_SDCY"].AcceptChanges();
            return ds;
        }



        /// <summary>
        /// 使用宏观库数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCPIPPIGDZCTZ()
        {
            //条件拼接
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            // Two unfiltered sources in one call, MAC_SDCY and MAC_GDPGDZC, each returned in full.
            DataTransmission GDP_GD = new DataTransmission() { DataSource = "MAC_SDCY" };
            dataQueries.Add(GDP_GD);

            DataTransmission CPIPPIGDZCTZ_GD = new DataTransmission() { DataSource = "MAC_GDPGDZC" };
            dataQueries.Add(CPIPPIGDZCTZ_GD);

            return app.DataQuery.Query(dataQueries);
        }


        /// <summary>
        /// 使用宏观库数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetGDPHB()
        {
            //条件拼接
            List<DataTransmission> dataQueries = new List<DataTransmission>();

            // Single unfiltered request; the whole MAC_GDPHB source is returned.
            DataTransmission CPIPPIGDZCTZ_GD = new DataTransmission() { DataSource = "MAC_GDPHB" };
            dataQueries.Add(CPIPPIGDZCTZ_GD);

            return app.DataQuery.Query(dataQueries);
        }


        /// <summary>
        /// 使用宏观库数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetGDZCYZCQXD()
        {
            //条件拼接
            List<DataTransmission> dataQueries = new List<DataTransmission>();

            // Single unfiltered request; the whole MAC_GDZCYZCQXD source is returned.
            DataTransmission CPIPPIGDZCTZ_GD = new DataTransmission() { DataSource = "MAC_GDZCYZCQXD" };
            dataQueries.Add(CPIPPIGDZCTZ_GD);

            return app.DataQuery.Query(dataQueries);
        }




        /// <summary>
        /// 使用宏观库数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCPIPPI()
        {
            // MAC_CPIPPITB is narrowed to these four MACROID values through an In condition.
            string[] val1 = new string[] { "EMA0730001C000000", "EMA0730009C000000", "EMA0730013C000000", "EMA1570001C000000" };

            List<Expression> lstExp = new List<Expression>();
            lstExp.Add(Expression.In("MACROID", val1));

            //条件拼接
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            DataTransmission dupontData = new DataTransmission() {
                DataSource = "MAC_CPIPPITB",
                Selector = lstExp
            
            };
            dataQueries.Add(dupontData);

            return app.DataQuery.Query(dataQueries);
        }


        /// <summary>
        /// 使用$-edb 查询相关性的数据
        /// </summary>
        /// <param name="tableNames">查询相关性的表的数组</param>
        /// <returns></returns>
        public static DataSet GetCPIPPIRelation(IEnumerable<string> tableNames)
        {
            DataSet ds = null;
            System.Text.StringBuilder names = new System.Text.StringBuilder();
            // Every name gets a leading comma and the first comma is cut afterwards: names A and B
            // give ",A,B", then "A,B", so the command is $-edb, a line break, $indicate(name=A,B)
            // and a final line break. An empty sequence leaves the builder empty, and Remove(0, 1)
            // then throws ArgumentOutOfRangeException; this happens before the try block, so it
            // reaches the caller.
            foreach (string tableName in tableNames)
            {
                names.AppendFormat(",{0}", tableName);
            }
            string command = string.Format("$-edb{0}$indicate(name={1}){0}", System.Environment.NewLine, names.ToString().Remove(0, 1));
            try
            {
                // Errors from the query are logged and swallowed, leaving null. A result that is
                // not a DataSet also becomes null through the as cast, so callers must test for
                // null.
                ds = app.DataQuery.QueryMacroIndicate(command) as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取CPI,PPI相关性出现错误", ex);
            }
          
            return ds;

        }

        /// <summary>
        /// 使用$-edb 查询相关性的数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCPIPPIRelation()
        {
            DataSet ds = null;

            // Same command shape as the overload above, with a fixed list of six indicator names;
            // the error handling and the null result work the same way.
            string command = string.Format("$-edb{0}$indicate(name=EMM00072301,EMM00072302,EMM00072303,EMM00073348,EMM00073355,EMM00073351){0}", System.Environment.NewLine);
            try
            {
                ds = app.DataQuery.QueryMacroIndicate(command) as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取CPI,PPI相关性出现错误", ex);
            }
         

            return ds;

        }


        /// <summary>
        /// 使用宏观库数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCPIDWMY()
        {
            // Same source as GetCPIPPI but a different set of four MACROID values; GetDataTest
            // below sends an identical request.
            string[] val1 = new string[] { "EMF0010012C000000", "EMF0010013C000000", "EMF0010014C000000","EMA1570001C000000" };

            List<Expression> lstExp = new List<Expression>();
            lstExp.Add(Expression.In("MACROID", val1));

            //条件拼接
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            DataTransmission dupontData = new DataTransmission()
            {
                DataSource = "MAC_CPIPPITB",
                Selector = lstExp
                
            };
            dataQueries.Add(dupontData);

            return app.DataQuery.Query(dataQueries);
        }

        public static DataSet GetDataTest()
        {
            string[] val1 = new string[] { "EMF0010012C000000", "EMF0010013C000000", "EMF0010014C000000", "EMA1570001C000000" };

            List<Expression> lstExp = new List<Expression>();
            lstExp.Add(Expression.In("MACROID", val1));

            //条件拼接
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            DataTransmission dupontData = new DataTransmission()
            {
                DataSource = "MAC_CPIPPITB",
                Selector = lstExp
                
            };
            dataQueries.Add(dupontData);

            return app.DataQuery.Query(dataQueries);
        }

        /// <summary>
        /// 获取市场组合数据
        /// </summary>
        /// <param name="date"></param>
        /// <param name="stockCode"></param>
        /// <returns></returns>
        public static DataSet GetBetaData(string date, string stockCode)
        {
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            // DateTime.Parse follows the current culture and throws FormatException for text it
            // cannot read.
            DateTime dt = DateTime.Parse(date);
            int tempYear = dt.Year;
            DateTime dtYear = new DateTime(tempYear, 12, 31);
            DateTime dtThrid = new DateTime(tempYear, 9, 30);
            DateTime dtSecond = new DateTime(tempYear, 6, 30);
            DateTime dtFirst = new DateTime(tempYear, 3, 31);
            DateTime tempTime;

            // Snaps the parsed date to the latest quarter end not after it. 2021-08-15 lies
            // between 06-30 and 09-30 and gives 2021-06-30, while 2021-02-10 is before 03-31 and
            // gives 2020-12-31. The equality test matches only midnight of December 31; a later
            // time that day falls to the else branch, which also yields that year's December 31.
            if (dt == dtYear)
            {
                tempTime = dtYear;
            }
            else if (dt < dtYear && dt >= dtThrid)
            {
                tempTime = dtThrid;
            }
            else if (dt < dtThrid && dt >= dtSecond)
            {
                tempTime = dtSecond;
            }
            else if (dt < dtSecond && dt >= dtFirst)
            {
                tempTime = dtFirst;
            }
            else
            {
                tempTime = new DateTime(dt < dtFirst ? tempYear - 1 : tempYear, 12, 31);
            }            
            List<Expression> lstExp = new List<Expression>();
            // Both requests use the same snapped date: as REPORTDATE on SEV_FINANCIALDATA and as
            // TDAY on SEV_SNEWMKTVALUE. Neither request sets a result table name.
            lstExp.Add(Expression.Eq("REPORTDATE", tempTime));
            lstExp.Add(Expression.Eq("SECURITYCODE", stockCode));
            DataTransmission shareDt = new DataTransmission()
            {
                DataSource = "SEV_FINANCIALDATA",
                Selector = lstExp
            };
            dataQueries.Add(shareDt);
            List<Expression> lstExp2 = new List<Expression>();
            lstExp2.Add(Expression.Eq("TDAY", tempTime));
            lstExp2.Add(Expression.Eq("STOCKCODE", stockCode));
            DataTransmission shareDt2 = new DataTransmission()
            {
                DataSource = "SEV_SNEWMKTVALUE",
                Selector = lstExp2
            };
            dataQueries.Add(shareDt2);
            return app.DataQuery.Query(dataQueries);
        }


        /// <summary>
        /// 市场数据风险指标测算
        /// </summary>
        /// <param name="code1"></param>
        /// <param name="sourceName1"></param>
        /// <param name="code2"></param>
        /// <param name="sourceName2"></param>
        /// <param name="startYear"></param>
        /// <returns></returns>
        public static DataSet BetaData(string code1, string sourceName1, string code2, string sourceName2, string startYear)
        {
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            // startYear must be text that DateTime.Parse accepts; the parsed value serves as a
            // lower date bound, not as a year number.
            DateTime dt = DateTime.Parse(startYear);
            DataTransmission shareDt = new DataTransmission();
            shareDt.DataSource = sourceName1;

            List<Expression> lstExp1 = new List<Expression>();
            // Ge combined with NotEq amounts to strictly later than dt, so a row dated exactly dt
            // is left out. The same bound applies to both series, which differ only in source and
            // code.
            lstExp1.Add(Expression.And(Expression.Ge("TSDATE", dt),Expression.NotEq("TSDATE", dt)));
            lstExp1.Add(Expression.Eq("CODE", code1));            
            shareDt.Selector = lstExp1;
            dataQueries.Add(shareDt);

            DataTransmission shareDt2 = new DataTransmission();
            shareDt2.DataSource = sourceName2;

             List<Expression> lstExp2 = new List<Expression>();
             lstExp2.Add(Expression.And(Expression.Ge("TSDATE", dt), Expression.NotEq("TSDATE", dt)));
             lstExp2.Add(Expression.Eq("CODE", code2));
            shareDt2.Selector = lstExp2;
            dataQueries.Add(shareDt2);

            return app.DataQuery.Query(dataQueries);
        }


        /// <summary>
        /// 获取上市日期
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static DataSet getListingDate(string code)
        {
            List<DataTransmission> dataQueries = new List<DataTransmission>();
            DataTransmission shareDt = new DataTransmission();
            // Single request for every IND_SECUINFO row whose SECURITYCODE equals code.
            shareDt.DataSource = "IND_SECUINFO";

            List<Expression> lstExp = new List<Expression>();
            lstExp.Add(Expression.Eq("SECURITYCODE", code));
            shareDt.Selector = lstExp;
            dataQueries.Add(shareDt);


            return app.DataQuery.Query(dataQueries);
        }

        /// <summary>
        /// 可比公司
        /// </summary>
        /// <param name="secuCode">股票代码</param>
        /// <param name="esdiDate">截止日期</param>
        /// <param name="endYear">截至年份</param>
        /// <param name="induStandard">行业划分标准</param>
        /// <param name="classification">行业级数</param>
        /// <param name="targetsecuCode">对比公司代码</param>
        /// <returns></returns>
        public static DataSet GetKBGS(string secuCode, DateTime esdiDate, int endYear, int induStandard, int classification, string targetsecuCode)
        {
            // Adds an exchange suffix when it is absent: codes starting with 3 or 0 get .SZ and
            // codes starting with 6 get .SH, so 600000 becomes 600000.SH. The Contains check is
            // case-insensitive, so 000001.sz is left as it is. Codes starting with anything else
            // pass through unchanged, and a null code throws NullReferenceException.
            if (secuCode.StartsWith("3") || secuCode.StartsWith("0"))
            {
                if (!secuCode.ToUpper().Contains(".SZ"))
                    secuCode = secuCode + ".SZ";
            }
            else if (secuCode.StartsWith("6"))
            {
                if (!secuCode.ToUpper().Contains(".SH"))
                    secuCode = secuCode + ".SH";
            }
            // esdiDate is formatted by its default ToString, which follows the current culture;
            // the other values are inserted as given, with segments separated by
            // Environment.NewLine.
            string sql = string.Format("$-fun{0}$name=100000000006976{0}$secucode={1}{0}$EstiDate={2},EndYear={3},InduStandard={4},ClassiFication={5},SecuCodeS={6}", System.Environment.NewLine, secuCode, esdiDate, endYear, induStandard, classification, targetsecuCode);

            // Starts as an empty DataSet, so a query that throws returns an empty set after
            // logging. A result that is not a DataSet still turns ds into null through the as
            // cast.
            DataSet ds = new DataSet();
            try
            {
                ds = app.DataQuery.QueryIndicate(sql) as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error(string.Format("请求可比公司出错,命令为：{0}", sql), ex);
            }
            return ds;
        }

        /// <summary>
        /// Looks up one SPE_ZHENGQUANHANGQING row by exact SNAME and returns six strings: the SW1,
        /// SW2 and SW3 publish codes, followed by the three matching names. Returns null when no
        /// table or no row comes back, or on an IOException, which is logged; other exceptions
        /// reach the caller.
        /// </summary>
        public static List<string> GetIndustryNameCodebySW(string companyName)
        {
            List<string> industryCodeArray = new List<string>();
            List<Expression> expList = new List<Expression>();
            expList.Add(Expression.Eq("SNAME", companyName));

            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            DataTransmission dt = new DataTransmission()
            {
                DataSource = "SPE_ZHENGQUANHANGQING",
                Selector = expList,
                MaxResult = 1
            };
            dataTransmissionList.Add(dt);
            try
            {
                DataSet _Data = app.DataQuery.Query(dataTransmissionList);

                if (0 == _Data.Tables.Count || 0 == _Data.Tables[0].Rows.Count)
                {
                    return null;
                }
                DataTable dataTable = _Data.Tables[0];

                DataRow dataRow = dataTable.Rows[0];

                // Order matters: positions 0 to 2 are codes, which GetDataStockMarket reads, and
                // positions 3 to 5 are names. A DBNull value becomes an empty string through
                // ToString.
                industryCodeArray.Add(dataRow["STR_PUBLISHCODESW1"].ToString());

                industryCodeArray.Add(dataRow["STR_PUBLISHCODESW2"].ToString());

                industryCodeArray.Add(dataRow["STR_PUBLISHCODESW3"].ToString());

                industryCodeArray.Add(dataRow["STR_PUBLISHNAMESW1"].ToString());

                industryCodeArray.Add(dataRow["STR_PUBLISHNAMESW2"].ToString());

                industryCodeArray.Add(dataRow["STR_PUBLISHNAMESW3"].ToString());
                return industryCodeArray;
            }
            catch (System.IO.IOException e)
            {
                //I/O错误
                LogHelper.Error(e);
                return null;
            }
        }

        /// <summary>
        /// 股票预测行业数据
        /// </summary>
        /// <param name="_CodeName">十大行业代码</param>
        /// <param name="_level">行业级别</param>
        /// <param name="_Date">指定日期</param>
        /// <returns></returns>
        public static DataSet GetDataStockMarket(List<string> _CodeName, int _level, DateTime _Date, DateTime hisDate,int forecastYears)
        {
            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();

            // _CodeName needs at least three entries, read as the level 1, 2 and 3 codes; fewer
            // entries throw ArgumentOutOfRangeException before the try block is reached.
            String sourceName = "SPE_ZHENGQUANHANGQING";
            String statistics = "SPE_HQ_EXCEL";

            //股票行情数据
            DataTransmission one = ConstructDataTransmission(sourceName, statistics, "STR_PUBLISHCODESW1", _CodeName[0], _Date);
            DataTransmission two = ConstructDataTransmission(sourceName, statistics, "STR_PUBLISHCODESW2", _CodeName[1], _Date);
            DataTransmission three = ConstructDataTransmission(sourceName, statistics, "STR_PUBLISHCODESW3", _CodeName[2], _Date);

            //股票历史数据
            DataTransmission fourTrans = ConstructDataTransmission("SPE_ZQXXLSSJBGQ", "REPORTDATE", hisDate);
            
            //证券历史数据
            DataTransmission fiveTrans = ConstructDataTransmission("SPE_ZHENGQUANLISHI", "TDAY", hisDate);

            // Result tables come out as HANGQING_LEVEL1 to HANGQING_LEVEL3, then SPE_ZQXXLSSJBGQ_
            // and SPE_ZHENGQUANLISHI_ each followed by hisDate as yyyy-MM-dd, then one YUCE_ table
            // per forecast year.
            dataTransmissionList.Add(one);
            dataTransmissionList.Add(two);
            dataTransmissionList.Add(three);
            dataTransmissionList.Add(fourTrans);
            dataTransmissionList.Add(fiveTrans);

            // One request per forecast year: hisDate 2020-12-31 with forecastYears 2 asks for
            // PREDICTYEAR "2021-12-31" into YUCE_2021 and "2022-12-31" into YUCE_2022. A count of
            // zero or less adds none. PREDICTYEAR is compared with a yyyy-MM-dd string, not with a
            // DateTime.
            for (int i = 0; i < forecastYears; i++)
            {
                DataTransmission sixTrans = new DataTransmission();
                List<Expression> sixexpList = new List<Expression>();
                sixexpList.Add(Expression.Eq("PREDICTYEAR", hisDate.AddYears(i+1).ToString("yyyy-MM-dd")));
                sixTrans.Selector = sixexpList;
                sixTrans.DataSource = "SPE_ZHENGQUANYUCE";
                sixTrans.DataTableName = "YUCE_" + (hisDate.Year+i+1).ToString();

                dataTransmissionList.Add(sixTrans);
            }

            try
            {
                DataSet _Data = app.DataQuery.Query(dataTransmissionList);

                // Null is returned when no table comes back or when the query throws, which is
                // logged, so callers must test for null.
                if (0 == _Data.Tables.Count)
                {
                    return null;
                }
                else
                {
                    return _Data;
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Builds one industry-quote request: rows with TDATE on or after date and DAT_TDAYSQ no
        /// later than one day after it, matching the given code column, capped at 100 rows. The
        /// table name takes the column's last character, so STR_PUBLISHCODESW2 yields
        /// HANGQING_LEVEL2. The three calls get distinct names only because their columns end in 1,
        /// 2 and 3.
        /// </summary>
        private static DataTransmission ConstructDataTransmission(string source,string statistics,string columnName,string SWCode, DateTime date)
        {
            List<Expression> expList = new List<Expression>();
            expList.Add(Expression.And(Expression.Ge("TDATE", date), Expression.Le("DAT_TDAYSQ", date.AddDays(1))));
            expList.Add(Expression.Eq(columnName, SWCode));

            return new DataTransmission()
            {
                Selector = expList,
                DataSource = source,
                MaxResult = 100,
                DataTableName = "HANGQING_LEVEL" + columnName.Substring(columnName.Length - 1)
            };
        }

        /// <summary>
        /// Builds a request for a one-day window on columnName, from date minus one day up to date,
        /// with both ends included. With 2020-12-31 the window runs from 2020-12-30 to 2020-12-31,
        /// and the table is named source_2020-12-31, such as SPE_ZHENGQUANLISHI_2020-12-31.
        /// </summary>
        private static DataTransmission ConstructDataTransmission(string source,string columnName, DateTime _date)
        {
            DataTransmission transmission = new DataTransmission();
            List<Expression> expList = new List<Expression>();
            expList.Add(Expression.Ge(columnName, _date.AddDays(-1)));
            expList.Add(Expression.Le(columnName, _date));
            transmission.DataSource = source;
            transmission.Selector = expList;
            transmission.DataTableName = source + "_" + _date.ToString("yyyy-MM-dd");
            return transmission;
        }

        public static System.Data.DataSet GetNoticeDate(string secuCode)
        {
            System.Data.DataSet ds = null;
            try
            {
                // The command carries secuCode as given, with no exchange suffix added. Errors are
                // logged and give null, and a result that is not a DataSet also gives null.
                string command = string.Format("$-fun{0}$name=100000000012825{0}$secucode={1}{0}${0}n", System.Environment.NewLine, secuCode);
                object data = app.DataQuery.QueryIndicate(command);
                ds = data as System.Data.DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return ds;
        }

        /// <summary>
        /// 获取所有股票代码
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataSet GetAllStockCode()
        {
            DataSet ds = null;
            try
            {
                // Fixed command that takes nothing from the caller; it returns null on error or
                // when the result is not a DataSet.
                string command = string.Format("$-fun{0}$name=100000000013499{0}$secucode=B_001004{0}${0}", System.Environment.NewLine);
                object data = app.DataQuery.QueryIndicate(command);
                ds = data as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return ds;
        }
    }
}
