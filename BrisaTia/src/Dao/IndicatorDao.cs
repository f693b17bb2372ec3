/*
 * Reads indicator metadata and indicator values for securities through the application's
 * data-query service and writes the results back onto request objects. Metadata comes from
 * OFF_FUNCDETAIL rows keyed by INDICATORCODE, whose DATASOURCEENGNAME, FIELDNAME and PARAMETERS
 * columns decide the source, column and filters of a value query. The batch methods take many
 * FunctionRequest objects and group them by data source, by report date, or by identity and route.
 * Each group is sent as one query, the returned rows are indexed by security code, and each
 * request's RequestValue is filled, with a typed empty value, "--" or "Error" when data is missing
 * or a query fails. Parameter objects are normalised in place along the way, so callers see
 * converted DefaultValue and Name values afterwards.
 */
using System;
using System.Linq;
using DorsaTec;
using System.Collections;
using System.Data;
using System.Text;
using System.Collections.Generic;
using LordeRex;
using LanraVel;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Enumerate;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.XmlConfigData;
using BrisaTia.Entity;
using BrisaTia.Entity.IndexManager;
using BrisaTia.Utils;
using QuateMex.Entity;
using QuateMex.DataService;
using QuateMex.Util;
using CyriTo;
using DraviNix;
using DataSourceParamCategoryExtension = GalraNix.Enumerate.ParameterEnumerate.DataSourceParamCategoryExtension;
using Operator = GalraNix.Enumerate.ParameterEnumerate.Operator;

namespace BrisaTia.Dao
{
    /// <summary>
    /// Holds the static query helpers plus one instance method, GetIndicatorTreeListDataSetTest. It
    /// derives from MarshalByRefObject and is marked serializable; every static helper shares the
    /// single app service field set in the static constructor.
    /// </summary>
    [Serializable]
    public sealed class IndicatorDao : MarshalByRefObject
    {
        #region Static members and methods.
        /// <summary>
        /// Runs once before the first use of the class. It resolves the shared IApp service that
        /// almost every query below goes through, then fills the list of indicator codes that
        /// GetIndicatorValueByIndex gates behind debt membership.
        /// </summary>
        static IndicatorDao()
        {
            app = ServiceHelper.GetService<IApp>();
            BondNeedAuthenticationIndex = new List<string>();
            BondNeedAuthenticationIndex.Add("100000000002294");
            BondNeedAuthenticationIndex.Add("100000000002295");
            BondNeedAuthenticationIndex.Add("100000000002296");
            BondNeedAuthenticationIndex.Add("100000000002295");
            BondNeedAuthenticationIndex.Add("100000000002296");
            BondNeedAuthenticationIndex.Add("100000000002297");
            BondNeedAuthenticationIndex.Add("100000000002288");
            BondNeedAuthenticationIndex.Add("100000000002289");
            BondNeedAuthenticationIndex.Add("100000000002290");
            BondNeedAuthenticationIndex.Add("100000000002291");
            BondNeedAuthenticationIndex.Add("100000000002293");
            BondNeedAuthenticationIndex.Add("100000000002283");
            BondNeedAuthenticationIndex.Add("100000000002284");
            BondNeedAuthenticationIndex.Add("100000000002285");
            BondNeedAuthenticationIndex.Add("100000000002287");
        }
        /// <summary>
        /// Shared query service for the whole class; it is set only in the static constructor and
        /// read by every query method except GetSecuCodeInfo.
        /// </summary>
        private static readonly IApp app;
        #region House Securites Indexes

        /// <summary>
        /// Indicator codes whose values are replaced by a lock marker for users who are not debt
        /// members; it is read only through ContainsConstrainedBondIndex.
        /// </summary>
        private static List<string> BondNeedAuthenticationIndex;

        /// <summary>
        /// Substring test rather than equality: returns true as soon as indicatorCode contains any
        /// listed code, so a longer code that embeds one of them also matches. If no entry matches,
        /// the loop ends and false is returned.
        /// </summary>
        private static bool ContainsConstrainedBondIndex(string indicatorCode)
        {
            foreach (string code in BondNeedAuthenticationIndex)
            {
                if (indicatorCode.Contains(code))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #endregion

        /// <summary>
        /// Fetches the raw metadata rows of one indicator from OFF_FUNCDETAIL as a DataSet. The
        /// code is converted with Convert.ToInt64 before filtering, so a non-numeric code throws
        /// FormatException and a null code becomes 0.
        /// </summary>
        public static DataSet GetGetIndicator(string indicatorcode)
        {
            List<Expression> srtFilters = new List<Expression>();

            srtFilters.Add(Expression.Eq("INDICATORCODE", Convert.ToInt64(indicatorcode)));
            DataTransmission sdt = new DataTransmission();
            sdt.DataSource = "OFF_FUNCDETAIL";
            sdt.Selector = srtFilters;
            List<DataTransmission> sdts = new List<DataTransmission>();
            sdts.Add(sdt);
            return app.DataQuery.Query(sdts);
        }
        /// <summary>
        /// Runs the same metadata query as the one-argument overload but maps the first result
        /// table into an Indicator entity; the index argument only selects this overload and is not
        /// read.
        /// </summary>
        public static QuateMex.Entity.Indicator GetGetIndicator(string indicatorcode, int index)
        {
            DataTransmission sdt = new DataTransmission();
            sdt.DataSource = "OFF_FUNCDETAIL";
            List<Expression> srtFilters = new List<Expression>();

            srtFilters.Add(Expression.Eq("INDICATORCODE", Convert.ToInt64(indicatorcode)));
            sdt.Selector = srtFilters;
            List<DataTransmission> sdts = new List<DataTransmission>();
            sdts.Add(sdt);
            DataSet dsRes = app.DataQuery.Query(sdts);
            // GetIndicatorFromDataSet returns null when the table has no rows, so callers must
            // handle an unknown indicator code.
            return GetIndicatorFromDataSet(dsRes.Tables[0]);
        }

        /// <summary>
        /// Copies code, data source name, field name and the JSON parameter text from the rows into
        /// a new Indicator. Each row overwrites the previous one, so with several rows the last row
        /// wins; with none the result stays null.
        /// </summary>
        private static QuateMex.Entity.Indicator GetIndicatorFromDataSet(DataTable dt)
        {
            QuateMex.Entity.Indicator indicator = null;
            foreach (DataRow row in dt.Rows)
            {
                indicator = new QuateMex.Entity.Indicator();
                indicator.IndicatorCode = row["INDICATORCODE"].ToString();
                indicator.DataSourceEngName = row["DATASOURCEENGNAME"].ToString();
                indicator.FieldName = row["FIELDNAME"].ToString();
                indicator.ParaMeters = row["PARAMETERS"].ToString();
            }
            return indicator;
        }

        /// <summary>
        /// Two-step lookup of one value for one security. The indicator's metadata row is read
        /// through GetGetIndicator, then a second query runs against the data source named in that
        /// row, asking only for its FIELDNAME column. Filters come from the indicator's declared
        /// parameters whose names match keys of ht, plus an equality filter on SECURITYCODE.
        /// Returns null when either query yields no rows, otherwise the first cell of the first
        /// row.
        /// </summary>
        public static object GetIndicatorValue(string secuCode, string field, Hashtable ht)
        {
            DataTransmission dt1 = new DataTransmission();
            dt1.DataSource = "OFF_FUNCDETAIL";
            List<Expression> filter = new List<Expression>();

            filter.Add(Expression.Eq("INDICATORCODE", Convert.ToInt64(field)));
            dt1.Selector = filter;
            List<DataTransmission> dts = new List<DataTransmission>();
            dts.Add(dt1);
            DataSet ds = GetGetIndicator(field);
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
            {
                return null;
            }

            // PARAMETERS holds a JSON array of parameter descriptors; when it is the empty string
            // the ht entries are never consulted and only the security filter is applied.
            string str = ds.Tables[0].Rows[0]["PARAMETERS"].ToString();

            dt1 = new DataTransmission();
            dt1.DataSource = ds.Tables[0].Rows[0]["DATASOURCEENGNAME"].ToString();
            List<Expression> sg = new List<Expression>();

            if (str != "")
            {
                List<ObjectParamter> listobject = JSONHelper.DeserializeObject<List<ObjectParamter>>(str);
                // A null deserialisation result is replaced by an empty list so that the synthetic
                // security descriptor below can still be appended and matched.
                if (listobject == null)
                {
                    listobject = new List<ObjectParamter>();
                }
                // A SECURITYCODE descriptor is appended so that an ht entry with that name, in any
                // letter case, also becomes a filter, on top of the secuCode filter that is always
                // added later.
                ObjectParamter opfact = new ObjectParamter();
                opfact.Type = Convert.ToInt32(  DataSourceParamCategoryExtension.SECURITYCODE).ToString();
                opfact.Description = "东财代码";
                opfact.Name = Convert.ToString(DataSourceParamCategoryExtension.SECURITYCODE);
                opfact.DefaultValue = "";
                listobject.Add(opfact);
                foreach (ObjectParamter oobj in listobject)
                {

                    // Names are compared case-insensitively through ToLower, but the filter uses
                    // the descriptor's own spelling. For example, descriptor REPORTDATE and key
                    // reportdate give Eq(REPORTDATE, ht["reportdate"]). Each matching key adds its
                    // own filter, so a descriptor listed twice filters twice.
                    foreach (string key in ht.Keys)
                    {
                        if (oobj.Name.ToLower() == key.ToLower())
                        {
                            sg.Add(Expression.Eq(oobj.Name, ht[key]));
                        }

                    }

                }

            }

            // Added whatever the parameters say, so the value query is always restricted to the
            // given security code.
            sg.Add(Expression.Eq("SECURITYCODE", secuCode));
            dt1.Selector = sg;
            // Only the indicator's own column is requested, which is why column 0 of the first row
            // is the result.
            dt1.Fields = new string[] { ds.Tables[0].Rows[0]["FIELDNAME"].ToString() };
            // The list used to build the metadata request is cleared and reused to carry only the
            // value query.
            dts.Clear();
            dts.Add(dt1);
            ds = app.DataQuery.Query(dts);
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
            {
                return null;
            }
            return ds.Tables[0].Rows[0][0];

        }
        /// <summary>
        /// Renders one parameter as a DataTable.Select condition for the per-request filter string
        /// built in the batch GetIndicatorValue. The template puts name, operator, then value; the
        /// value is quoted unless ParaType is "10". Example: name SECURITYCODE, value ABC, Equals
        /// gives SECURITYCODE='ABC', while ParaType "10", GreaterThan and value 5 on field X give
        /// X&gt;5. Sign values outside the six listed return null, which string concatenation
        /// treats as empty.
        /// </summary>
        private static string ToFilter(ObjectParamter para)
        {
            string result = "{0}{2}'{1}'";
            switch (para.Sign)
            {
                case SignType.Equals:
                    if (para.ParaType == "10")
                    {
                        result = "{0}{2}{1}";
                    }
                    return string.Format(result, para.Name, para.DefaultValue, "=");
                case SignType.EqualOrGreaterThan:
                    if (para.ParaType == "10")
                    {
                        result = "{0}{2}{1}";
                    }
                    return string.Format(result, para.Name, para.DefaultValue, ">=");
                case SignType.GreaterThan:
                    if (para.ParaType == "10")
                    {
                        result = "{0}{2}{1}";
                    }
                    return string.Format(result, para.Name, para.DefaultValue, ">");
                case SignType.EqualOrLessThan:
                    if (para.ParaType == "10")
                    {
                        result = "{0}{2}{1}";
                    }
                    return string.Format(result, para.Name, para.DefaultValue, "<=");
                case SignType.LessThan:
                    if (para.ParaType == "10")
                    {
                        result = "{0}{2}{1}";
                    }
                    return string.Format(result, para.Name, para.DefaultValue, "<");
                case SignType.NotEquals:
                    if (para.ParaType == "10")
                    {
                        result = "{0}{2}{1}";
                    }
                    return string.Format(result, para.Name, para.DefaultValue, "<>");
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <param name="allRequests">功能请求列表</param>
        public static void GetIndicatorValue(List<BrisaTia.Entity.FunctionRequest> allRequests)
        {
            List<DataTransmisionPrepare> dataTransmisionPrepareList = new List<DataTransmisionPrepare>();

            List<DataTransmission> dtList = new List<DataTransmission>();

            List<Expression> selector = new List<Expression>();

            foreach (BrisaTia.Entity.FunctionRequest rq in allRequests)
            {
                var dataTransmise = new DataTransmisionPrepare();
                dataTransmise.Fields = new List<string>();
                dataTransmise.Fileters = new List<ObjectParamter>();

                var listobject = rq.ParameterObjs;

                // The indicator's DataSourceEngName becomes the grouping key and FieldName the
                // default result column, so each request must carry an Indicator.
                var dataSourceEngName = rq.Indicator.DataSourceEngName;
                var filedName = rq.Indicator.FieldName;

                dataTransmise.DataSourceName = dataSourceEngName;

                if (!dataTransmise.Fields.Contains(filedName))
                {
                    dataTransmise.Fields.Add(filedName);
                }
                // filterString collects security conditions joined by " and "; sj stays empty
                // until the first condition is written, so no leading separator appears. Example:
                // parameters A and B give SECURITYCODE='A' and SECURITYCODE='B'.
                var filterString = string.Empty;
                var sj = "";
                // Starts as the indicator's column; a nameless parameter below can replace it, and
                // the result phase reads this column from the matched row.
                rq.DefautltField = filedName;
                foreach (ObjectParamter oobj in listobject)
                {


                    // DefaultValue becomes a DateTime or a long only when the type code is in the
                    // matching Consts list and the text parses; otherwise it is left as it was.
                    if (Consts.ParamDateTimeTypeCode.Contains(oobj.Type))
                    {
                        DateTime dateValue;
                        if (DateTime.TryParse(oobj.DefaultValue.ToString(), out dateValue))
                        {
                            oobj.DefaultValue = dateValue;
                        }
                    }
                    else if (Consts.ParamLongTypeCode.Contains(oobj.Type))
                    {
                        long intValue;
                        if (long.TryParse(oobj.DefaultValue.ToString(), out intValue))
                        {
                            oobj.DefaultValue = intValue;
                        }
                    }

                    ///是指标注入的指标参数
                    if (oobj.Name == Convert.ToString(DataSourceParamCategoryExtension.SECURITYCODE) || oobj.Name == Convert.ToString(DataSourceParamCategoryExtension.SECURITYCODE))
                    {
                        // Security parameters are returned as a column and also written into
                        // FilterString, because the merged query returns rows for all securities
                        // on the source and FilterString is what later picks this request's row.
                        if (!dataTransmise.Fields.Contains(oobj.Name))
                        {
                            dataTransmise.Fields.Add(oobj.Name);
                        }
                        filterString = filterString + sj + ToFilter(oobj);
                        if (sj == "")
                        {
                            sj = " and ";
                        }
                        dataTransmise.Fileters.Add(oobj);
                    }
                    else if (oobj.Type != "261")
                    {
                        // Parameters with type code "261" are skipped altogether. A named
                        // parameter becomes an IN filter; a nameless one instead names the column
                        // to return, replacing DefautltField, so the last nameless parameter
                        // decides which column the request reads.
                        if (!string.IsNullOrEmpty(oobj.Name))
                        {
                            dataTransmise.Fileters.Add(oobj);
                        }
                        else
                        {
                            rq.DefautltField = oobj.DefaultValue.ToString();
                            if (!dataTransmise.Fields.Contains(oobj.DefaultValue.ToString()))
                            {
                                dataTransmise.Fields.Add(oobj.DefaultValue.ToString());
                            }
                        }
                    }
                }
                // Kept for the Select call after the query; an empty string makes Select return
                // every row of the table.
                rq.FilterString = filterString;
                dataTransmisionPrepareList.Add(dataTransmise);
            }

            // Groups prepares by data source name so each source is queried once, however many
            // requests use it.
            var dataSourceDic = new Dictionary<string, List<DataTransmisionPrepare>>();
            foreach (var data in dataTransmisionPrepareList)
            {
                if (dataSourceDic.ContainsKey(data.DataSourceName))
                {
                    var dsl = new List<DataTransmisionPrepare>();
                    // TryGetValue hands back the stored list itself, so Add already updates the
                    // entry; removing and re-adding puts the same list back under the same key.
                    if (dataSourceDic.TryGetValue(data.DataSourceName, out dsl))
                    {
                        dsl.Add(data);
                        dataSourceDic.Remove(data.DataSourceName);
                        dataSourceDic.Add(data.DataSourceName, dsl);
                    }

                }
                else
                {
                    var nl = new List<DataTransmisionPrepare>();
                    nl.Add(data);
                    dataSourceDic.Add(data.DataSourceName, nl);
                }
            }

            //取数方法
            foreach (var keyValuePair in dataSourceDic)
            {
                // Per-source accumulators: the union of requested columns without duplicates, and
                // for each filter parameter name every parameter object that used it across the
                // group.
                var filedNames = new List<string>();
                var filterObjectParams =
                    new Dictionary<string, List<LanraVel.ObjectParamter>>();

                var dataSource = keyValuePair.Key;
                var dataSourceCT = new LanraVel.DataTransmission();
                dataSourceCT.DataSource = dataSource;
                selector = new List<Expression>();

                foreach (var dataTransmisionPrepare in keyValuePair.Value)
                {
                    foreach (var filedName in dataTransmisionPrepare.Fields)
                    {
                        if (!filedNames.Contains(filedName))
                        {
                            filedNames.Add(filedName);
                        }
                    }

                    // Filters are keyed by Name only, so one name used with different operators or
                    // values collapses into a single IN filter over all collected values.
                    foreach (var filterPara in dataTransmisionPrepare.Fileters)
                    {
                        if (filterObjectParams.ContainsKey(filterPara.Name))
                        {
                            var tempfil = new List<ObjectParamter>();
                            filterObjectParams.TryGetValue(filterPara.Name, out tempfil);
                            tempfil.Add(filterPara);
                            filterObjectParams.Remove(filterPara.Name);
                            filterObjectParams.Add(filterPara.Name, tempfil);
                        }
                        else
                        {
                            var tempfil = new List<ObjectParamter>();
                            tempfil.Add(filterPara);
                            filterObjectParams.Add(filterPara.Name,
                                                   tempfil);
                        }

                    }

                }

                // Columns are sent once per source, so every request on that source receives the
                // union of all columns asked for.
                dataSourceCT.Fields = filedNames.ToArray();

                //处理同数据源下，过滤数据条件为了内层循环的条件

                foreach (var filter in filterObjectParams)
                {
                    // Only DefaultValue is sent; Sign is ignored here. Example: three requests on
                    // one source with SECURITYCODE values A, B and C give IN(SECURITYCODE, [A, B,
                    // C]); duplicate values are kept.
                    var senderParams = filter.Value.ConvertAll(x => x.DefaultValue).ToArray();
                    // Below 200 values every filter is sent. From 200 values on, a SECURITYCODE
                    // filter is left out, so that source is queried without restricting
                    // securities, while filters of other names are still sent. The per-request
                    // FilterString then does the narrowing in memory. Example: 250 security values
                    // give no SECURITYCODE filter, but 250 values of another name still give an IN
                    // filter.
                    if (senderParams.Length < 200)
                    {
                        selector.Add(Expression.In(filter.Key, senderParams));
                    }
                    else
                    {
                        if (senderParams.Length >= 200 && filter.Key != "SECURITYCODE")
                        {
                            selector.Add(Expression.In(filter.Key, senderParams));
                        }
                    }

                }

                dataSourceCT.Selector = selector;


                dtList.Add(dataSourceCT);
            }

            // All sources go in one call; the result tables are found below by data source name.
            var dataSet = app.DataQuery.Query(dtList);

            foreach (var item in allRequests)
            {
                // A missing table or one without rows gives "--" to every request on that source.
                var activeTable = dataSet.Tables[item.Indicator.DataSourceEngName];
                if (activeTable != null && activeTable.Rows.Count > 0)
                {
                    var rows = activeTable.Select(item.FilterString);
                    // No matching row, or a first matching row whose field is empty or DBNull (its
                    // ToString is empty), falls back to a typed empty value picked from the column
                    // type: string, DateTime, or double for any other type. Only the first
                    // matching row is used.
                    if (rows.Length < 1 || rows.Length > 0 && string.IsNullOrEmpty(rows[0][item.DefautltField].ToString()))
                    {
                        var colType = activeTable.Columns[item.DefautltField].DataType;
                        object emptyValue;
                        if (colType == typeof(string))
                        {
                            emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                        }
                        else if (colType == typeof(DateTime))
                        {
                            emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                        }
                        else
                        {
                            emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                        }
                        item.RequestValue = emptyValue;
                    }
                    else
                    {
                        item.RequestValue = rows[0][item.DefautltField];
                    }

                }
                else
                {
                    item.RequestValue = "--";
                }
            }

        }

        /// <summary>
        ///  根据日期分组取单期财务数据
        /// </summary>
        public static void GetFinancialIndicatorValueByIndex(List<BrisaTia.Entity.FunctionRequest> allRequests)
        {
            // Keyed by the report date text; every group has at least one request, which the
            // trimming of the string builders below relies on.
            Dictionary<string, List<BrisaTia.Entity.FunctionRequest>> dateRequests = new Dictionary<string, List<BrisaTia.Entity.FunctionRequest>>();

            foreach (var rq in allRequests)
            {
                var reportDate = rq.GetReportDate();
                if (dateRequests.ContainsKey(reportDate))
                {
                    dateRequests[reportDate].Add(rq);
                }
                else
                {


                    var listRequest = new List<BrisaTia.Entity.FunctionRequest>();
                    listRequest.Add(rq);
                    dateRequests.Add(reportDate, listRequest); 
                }
            }
            // Reset for each date group, so each group decides its own report type.
            bool hasReportType = false;
            foreach (var rqDate in dateRequests)
            {

                hasReportType = false;
                // Distinct securities of the group in first-seen order, later sent comma-separated
                // as $SecuCode.
                List<string> secucodes = new List<string>();
                // Function name to the distinct item codes requested for it; both the key order
                // and each list order follow first appearance.
                Dictionary<string, List<object>> functionItemsDic = new Dictionary<string, List<object>>();
                //遍历相同日期的请求

                object reportType = string.Empty;

                foreach (var rq in rqDate.Value)
                {
                    //添加证券
                    if (!secucodes.Contains(rq.Parameters[0]))
                    {
                        secucodes.Add(rq.Parameters[0]);
                    }

                    //处理特殊类型的参数类型（资产负债表和估值表的复权类型。年报/季报）
                    foreach (ObjectParamter oobj in rq.ParameterObjs)
                    {
                        // Normalises parameter values in place; type code "261" and the
                        // SECURITYCODE parameter are left alone. The changed values stay on the
                        // request objects, while the request text below carries only securities,
                        // functions, items, report type and date.
                        if (oobj.Type != "261" && !oobj.Name.Equals(Convert.ToString(DataSourceParamCategoryExtension.SECURITYCODE)))
                        {
                            // For these four type codes a fixed set of five text labels is mapped
                            // to the codes "1", "2" or "3"; any other text, including a code
                            // already in numeric form, is kept unchanged.
                            if (oobj.Type.Equals("106") || oobj.Type.Equals("274") || oobj.Type.Equals("275") || oobj.Type.Equals("219"))
                            {
                                var temp = oobj.DefaultValue.ToString();
                                string result = string.Empty;
                                switch (temp)
                                {
                                    case "不复权":
                                        result = "1";
                                        break;
                                    case "前复权":
                                        result = "3";
                                        break;
                                    case "后复权":
                                        result = "2";
                                        break;
                                    case "净价":
                                        result = "1";
                                        break;
                                    case "全价":
                                        result = "2";
                                        break;
                                    default:
                                        result = temp;
                                        break;
                                }
                                oobj.DefaultValue = result;
                            }
                            // Date-like type codes: the literal
                            // LordeRex.TimeParameter.GetLatestPhase becomes "N", a null or empty
                            // value becomes today as yyyy-MM-dd, and a parseable date is
                            // reformatted as yyyy-MM-dd. Otherwise the text after the last dot is
                            // tried; for example "X.Y.Z" keeps "Z", which is reformatted only if
                            // it parses as a date.
                            if (oobj.Type.Equals("121")
                                || oobj.Type.Equals("119") || oobj.Type.Equals("100"))
                            {
                                if (oobj.DefaultValue.Equals("LordeRex.TimeParameter.GetLatestPhase"))
                                {
                                    oobj.DefaultValue = "N";
                                }
                                else if (oobj.DefaultValue == null || oobj.DefaultValue.ToString() == "")
                                {
                                    oobj.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    DateTime dateValue;
                                    if (DateTime.TryParse(oobj.DefaultValue.ToString(), out dateValue))
                                    {
                                        oobj.DefaultValue = dateValue.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        var defVal = oobj.DefaultValue.ToString();
                                        oobj.DefaultValue = defVal.Substring(defVal.LastIndexOf(".") + 1);
                                        if (DateTime.TryParse(oobj.DefaultValue.ToString(), out dateValue))
                                        {
                                            oobj.DefaultValue = dateValue.ToString("yyyy-MM-dd");
                                        }
                                    }
                                }


                            }

                            // Two fixed text labels become the integers 1 and 2; any other value
                            // stays as it is.
                            if (oobj.Type.Equals("314"))
                            {
                                if (oobj.DefaultValue.Equals("调整前"))
                                {
                                    oobj.DefaultValue = 1;
                                }
                                else if (oobj.DefaultValue.Equals("调整后"))
                                {
                                    oobj.DefaultValue = 2;
                                }
                            }
                        }
                    }
                    ///放入函数字典
                    string requestType = rq.FunctionName;
                    // Each function name appears once in the request; a repeated item code for the
                    // same function is added only once.
                    if (functionItemsDic.ContainsKey(requestType))
                    {
                        if (!functionItemsDic[requestType].Contains(rq.Parameters[1]))
                        {
                            functionItemsDic[requestType].Add(rq.Parameters[1]);
                        }
                    }
                    else
                    {
                        var itemsList = new List<Object>();
                        itemsList.Add(rq.Parameters[1]);
                        functionItemsDic.Add(requestType, itemsList);
                    }
                    //合并常规参数
                    if (!hasReportType && isContainsReportType(rq.ParameterObjs))
                    {
                        try
                        {
                            // Only the report type of the first request that settles it counts. A
                            // request with a type-115 parameter and three or four Parameters
                            // supplies its last element, Parameters[2] or Parameters[3]. If
                            // instead the first request has no such parameter, the else branch
                            // fixes the type to 1 and later requests cannot change it. A request
                            // with the parameter but another length settles nothing, leaving the
                            // choice to the next request.
                            if (rq.Parameters.Length == 4)
                            {
                                reportType = rq.Parameters[3];
                                hasReportType = true;
                            }
                            else if (rq.Parameters.Length == 3)
                            {
                                reportType = rq.Parameters[2];
                                hasReportType = true;
                            }

                        }
                        catch (Exception)
                        {

                            throw;
                        }

                    }
                    else if (!hasReportType) //默认为年报
                    {
                        reportType = 1;
                        hasReportType = true;
                    }


                }

                //处理函数名列表
                var sbwRawDataSecuCode = DataHelper.ConvertList2StringExceptEmpty(secucodes, ",");
                // funSb and itemsSb are filled in the same pass over functionItemsDic, so the n-th
                // function name lines up with the n-th "|"-separated item group. Example: F1 with
                // items a and b, and F2 with c, give Funtions=F1,F2 and ItemsCode=a,b|c.
                StringBuilder funSb = new StringBuilder();
                StringBuilder itemsSb = new StringBuilder();

                foreach (var sb in functionItemsDic)
                {
                    funSb.Append(sb.Key + ",");
                    itemsSb.Append(DataHelper.ConvertList2String(sb.Value, ",") + "|");
                }
                // Drops the trailing "," and "|"; the group always holds at least one request, so
                // both builders are non-empty here.
                funSb.Remove(funSb.Length - 1, 1);
                itemsSb.Remove(itemsSb.Length - 1, 1);
                var sbw = string.Empty;

                // Request text with one $key=value entry per line and a trailing newline, in the
                // order: rpt marker, name, SecuCode, Funtions, ItemsCode, Type, ReportDate. The
                // key spellings are sent exactly as written.
                sbw = string.Format("$-rpt{0}$name=FinancialBatchReport{0}$SecuCode={1}{0}$Funtions={2}{0}$ItemsCode={3}{0}$Type={4}{0}$ReportDate={5}{0}",
                    Environment.NewLine, sbwRawDataSecuCode, funSb, itemsSb, reportType, rqDate.Key);

                if (sbwRawDataSecuCode.Contains("Fet"))
                {
                    Console.WriteLine("Error");
                }
                var isExcepioned = false;
                var excepionType = string.Empty;
                // Starts as an empty DataSet so that after a failed query the table loop below
                // finds no tables; the failure is then reported through isExcepioned.
                DataSet ds = new DataSet();
                // The request and the response are logged around the query. Any exception is
                // logged and turns every request of this date into the "Error" marker instead of
                // propagating.
                try
                {
                    LogHelper.SendIndRequestDebug(sbw);
                    ds = app.DataQuery.QueryIndicate(sbw) as DataSet;
                    //记录年报日志
                    LogHelper.ReceivedIndDebug(sbw, ds);
                }
                catch (Exception ex)
                {
                    LogHelper.Error(string.Format("GetFinancialIndicatorValueByIndex方法，指标请求出现异常，请求的字符串为：{0 }详细信息： ", sbw), ex);
                    excepionType = "Error";
                    isExcepioned = true;
                }

                // Rows are indexed by "table name|SecuCode", and the first row for a key wins.
                // Tables carry function names, so a request with function F and security S looks
                // up "F|S".
                var dataRowDic = new Dictionary<string, DataRow>();
                for (int i = 0; i < ds.Tables.Count; i++)
                {
                    var dt = ds.Tables[i];
                    // A table is skipped unless it is non-null and has rows and columns.
                    var isValid = dt != null && dt.Rows.Count > 0 && dt.Columns.Count > 0;
                    if (isValid)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var drKey = string.Format("{0}|{1}", dt.TableName, dr["SecuCode"]);
                            if (!dataRowDic.ContainsKey(drKey))
                            {
                                dataRowDic.Add(drKey, dr);
                            }
                        }
                    }
                }
                foreach (var rqs in rqDate.Value)
                {
                    // Parameters[1] names the column to read from the matched row.
                    var currentValue = rqs.Parameters[1].ToString();
                    //用于处理异常数据 
                    if (isExcepioned)
                    {
                        rqs.RequestValue = excepionType;
                    }
                    else
                    {

                        var rawDataSecucode = string.Format("{0}|{1}", rqs.FunctionName, rqs.Parameters[0]);

                        DataRow dr = null;

                        if (dataRowDic.TryGetValue(rawDataSecucode, out dr))
                        {
                            // An empty or DBNull cell yields a typed empty value chosen from the
                            // column type, as in the other batch methods.
                            if (string.IsNullOrEmpty(dr[currentValue].ToString()))
                            {
                                var colType = dr.Table.Columns[currentValue].DataType;
                                object emptyValue;
                                if (colType == typeof(string))
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                                }
                                else if (colType == typeof(DateTime))
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                                }
                                else
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                                }
                                rqs.RequestValue = emptyValue;
                            }
                            else
                            {
                                object row1Value = dr[currentValue];
                                // DateTime columns are returned as yyyy-MM-dd text rather than
                                // DateTime objects.
                                if (dr.Table.Columns[currentValue].DataType == typeof(DateTime))
                                {
                                    DateTime dateResult;
                                    if (DateTime.TryParse(row1Value.ToString(), out dateResult))
                                    {
                                        row1Value = dateResult.ToString("yyyy-MM-dd");
                                    }
                                }

                                // Set here and again below for Unit 0 or 1; any other Unit
                                // replaces it with the scaled value.
                                rqs.RequestValue = row1Value;

                                // Unit 0 or 1 means no scaling. Otherwise the value is parsed as
                                // decimal and divided by Unit, e.g. 1234500 with Unit 10000 gives
                                // 123.45; text that does not parse becomes 0 before division.
                                if (rqs.Unit == 1 || rqs.Unit == 0)
                                {
                                    rqs.RequestValue = row1Value;

                                }
                                else
                                {
                                    //单位除
                                    if (row1Value != null)
                                    {
                                        decimal intRequestValue = 0;
                                        decimal.TryParse(row1Value.ToString(), out intRequestValue);
                                        intRequestValue = intRequestValue / rqs.Unit;

                                        rqs.RequestValue = intRequestValue;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // No row came back for this function and security, so the request
                            // shows "--".
                            rqs.RequestValue = "--";
                        }

                    }
                }
            }
        }
        /// <summary>
        /// True when any parameter has type code "115"; an empty list gives false. Used only to
        /// decide whether a request may supply the report type.
        /// </summary>
        private static bool isContainsReportType(List<ObjectParamter> parameterList)
        {
            foreach (var p in parameterList)
            {
                if (p.Type == "115")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        ///  根据日期分组取单期数据
        /// 支持统计方法的指标 
        /// </summary>
        public static void GetIndicatorValueByIndex(List<BrisaTia.Entity.FunctionRequest> allRequests)
        {
            Dictionary<string, List<BrisaTia.Entity.FunctionRequest>> dateRequests = new Dictionary<string, List<BrisaTia.Entity.FunctionRequest>>();
            Dictionary<string, List<BrisaTia.Entity.FunctionRequest>> statisticsRequests = new Dictionary<string, List<BrisaTia.Entity.FunctionRequest>>();

            foreach (var rq in allRequests)
            {
                var reportDate = rq.GetIdentity();
                // Indicator type "1" sends the request to the ordinary route first; otherwise a
                // null or empty StaticName does.
                var saveTypeFromDB = false;
                //财务指标用静态指标
                if (rq.Indicator.IndicatorType != null && rq.Indicator.IndicatorType.Equals("1"))
                {
                    saveTypeFromDB = true;
                }
                else if (string.IsNullOrEmpty(rq.Indicator.StaticName))
                {
                    saveTypeFromDB = true;
                }
                if (saveTypeFromDB)
                {
                    if (dateRequests.ContainsKey(reportDate))
                    {
                        dateRequests[reportDate].Add(rq);
                    }
                    else
                    {
                        var listRequest = new List<BrisaTia.Entity.FunctionRequest>();
                        listRequest.Add(rq);
                        dateRequests.Add(reportDate, listRequest);
                    }
                }
                else
                {
                    if (statisticsRequests.ContainsKey(reportDate))
                    {
                        statisticsRequests[reportDate].Add(rq);
                    }
                    else
                    {
                        var listRequest = new List<BrisaTia.Entity.FunctionRequest>();
                        listRequest.Add(rq);
                        statisticsRequests.Add(reportDate, listRequest);
                    }
                }
            }

            #region 普通指标取数
            foreach (var rqDate in dateRequests)
            {


                // Per-group state, filled from the first request only and guarded by hasIndexCode.
                var hasIndexCode = false;
                var indicatorCode = string.Empty;
                var dataSourceType = default(EnumIndicatorCategory);
                // A fresh GUID string serves as this group's table name. It is written into each
                // request's DataSourceEngName and sent as TableName, and the result table is then
                // looked up by that name.
                string dateSourceName = Guid.NewGuid().ToString();
                var dataFieldName = string.Empty;
                var secuCodeType = false;

                var paramSw = new StringBuilder();
                var bondSw = new StringBuilder();

                var singleIndexType = false;
                //统计时区分交易市场用的 SUS-282 【指标取数】指标服务取《重要财务指标》，自定义个股，选择债券，Excel报表无数据
                foreach (var rq in rqDate.Value)
                {
                    // Every request adds its security code to the comma-separated $secucode list,
                    // duplicates included.
                    bondSw.Append(rq.Parameters[0] + ",");


                    rq.Indicator.DataSourceEngName = dateSourceName;
                    if (!hasIndexCode)
                    {
                        indicatorCode = rq.Indicator.IndicatorCode;
                        dataSourceType = GetIndexType(rq);
                        dataFieldName = rq.Indicator.FieldName;
                        // The parameter line starts with the key column and the GUID table name,
                        // e.g. $KeyField=SECURITYCODE,TableName=<guid>,. Bond indicators use
                        // BONDCODE instead and remember whether their indicator type is "1", which
                        // selects the row matching below.
                        if (dataSourceType != EnumIndicatorCategory.BOND)
                        {
                            paramSw.AppendFormat("$KeyField={0},TableName={1},", "SECURITYCODE", rq.Indicator.DataSourceEngName);

                        }
                        else
                        {
                            //type 得区分是否为宏观指标，存在指标类型
                            singleIndexType = "1".Equals(rq.Indicator.IndicatorType);
                            paramSw.AppendFormat("$KeyField={0},TableName={1},", "BONDCODE", rq.Indicator.DataSourceEngName);
                        }
                        foreach (var para in rq.ParameterObjs)
                        {
                            // Parameters other than type "261" and SECURITYCODE are normalised and
                            // appended as Name=Value pairs, using the same label mapping and date
                            // handling as the financial method.
                            if (para.Type != "261" && !para.Name.Equals(Convert.ToString(DataSourceParamCategoryExtension.SECURITYCODE)))
                            {
                                if ((para.Type.Equals("106") || para.Type.Equals("274") || para.Type.Equals("275") || para.Type.Equals("219")))
                                {
                                    var temp = para.DefaultValue.ToString();

                                    string result = string.Empty;
                                    switch (temp)
                                    {
                                        case "不复权":
                                            result = "1";
                                            break;
                                        case "前复权":
                                            result = "3";
                                            break;
                                        case "后复权":
                                            result = "2";
                                            break;
                                        case "净价":
                                            result = "1";
                                            break;
                                        case "全价":
                                            result = "2";
                                            break;
                                        default:
                                            result = temp;
                                            break;
                                    }
                                    // The adjustment parameter is renamed in place, so the request
                                    // carries type=... for bonds and AdjustFlag=... for other
                                    // categories; the new name stays on the parameter object.
                                    if (dataSourceType == EnumIndicatorCategory.BOND)
                                    {
                                        para.Name = "type";
                                    }
                                    else
                                    {
                                        para.Name = "AdjustFlag";
                                    }
                                    para.DefaultValue = result;

                                }
                                if (para.Type.Equals("121")
                                    || para.Type.Equals("119")
                                     || para.Type.Equals("100"))
                                {
                                    //处理默认的日期类型 LordeRex.TimeParameter.GetLatestPhase
                                    if (para.DefaultValue.Equals("LordeRex.TimeParameter.GetLatestPhase"))
                                    {
                                        para.DefaultValue = "N";
                                    }
                                    else if (para.DefaultValue == null || para.DefaultValue.ToString() == "")
                                    {
                                        para.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        DateTime dateValue;
                                        if (DateTime.TryParse(para.DefaultValue.ToString(), out dateValue))
                                        {
                                            para.DefaultValue = dateValue.ToString("yyyy-MM-dd");
                                        }
                                        else
                                        {
                                            var defVal = para.DefaultValue.ToString();
                                            para.DefaultValue = defVal.Substring(defVal.LastIndexOf(".") + 1);
                                            if (DateTime.TryParse(para.DefaultValue.ToString(), out dateValue))
                                            {
                                                para.DefaultValue = dateValue.ToString("yyyy-MM-dd");
                                            }
                                        }
                                    }

                                }
                                if (para.Type.Equals("314"))
                                {
                                    if (para.DefaultValue.Equals("调整前"))
                                    {
                                        para.DefaultValue = 1;
                                    }
                                    else if (para.DefaultValue.Equals("调整后"))
                                    {
                                        para.DefaultValue = 2;
                                    }
                                }
                                // A nameless parameter is sent as FieldName=value and also becomes
                                // the column read from the result, replacing the indicator's
                                // FieldName.
                                if (!string.IsNullOrEmpty(para.Name))
                                {
                                    paramSw.AppendFormat("{0}={1},", para.Name, para.DefaultValue);
                                }
                                else
                                {
                                    paramSw.AppendFormat("FieldName={0},", para.DefaultValue);

                                    dataFieldName = para.DefaultValue.ToString();
                                }
                            }

                        }
                        // secuCodeType true means codes are matched in full; false means both row
                        // keys and request codes are cut at the first dot before matching. It is
                        // true for IndexType 1 or the bond category.
                        var functionType = GetRequestTypeFromIndicatorCode(rq);
                        if (rq.Indicator.IndexType == 1 || functionType.ToUpper().Equals("BOND"))
                        {
                            secuCodeType = true;

                        }
                        hasIndexCode = true;
                    }
                }
                // Trims the trailing comma; the first request always wrote the $KeyField segment,
                // so paramSw is non-empty, and bondSw holds at least one code.
                paramSw.Remove(paramSw.Length - 1, 1);
                paramSw.AppendFormat("{0}", Environment.NewLine);
                bondSw.Remove(bondSw.Length - 1, 1);
                var sbw = string.Empty;
                // Example of the text: $-fun, then $name=<indicator code>, $secucode=A,B and the
                // parameter line $KeyField=SECURITYCODE,TableName=<guid>,AdjustFlag=1, each on its
                // own line.
                sbw = string.Format("$-fun{0}$name={1}{0}$secucode={2}{0}{3}", Environment.NewLine,
                                    indicatorCode, bondSw, paramSw);

                var isExcepioned = false;
                var excepionType = string.Empty;
                DataSet ds = new DataSet();
                if (bondSw.ToString().Contains("Fet"))
                {
                    Console.WriteLine("");
                }
                // On any exception the DataSet is set to null and every request of the group gets
                // "Error", except locked requests, since the lock check runs first.
                try
                {
                    LogHelper.SendIndRequestDebug(sbw);
                    ds = app.DataQuery.QueryIndicate(sbw) as DataSet;
                    LogHelper.ReceivedIndDebug(sbw, ds);
                }
                catch (Exception ex)
                {

                    LogHelper.Error(string.Format("GetIndicatorValueByIndex方法，指标请求出现异常，请求的字符串为：{0 }详细信息： ", sbw), ex);
                    ds = null;
                    excepionType = "Error";
                    isExcepioned = true;
                }
                DataTable dt = null;
                // Only the table named by this group's GUID is used; other tables in the response
                // are ignored.
                if (ds != null && ds.Tables.Contains(dateSourceName))
                {
                    dt = ds.Tables[dateSourceName];
                }
                var dataRowDic = new Dictionary<string, DataRow>();
                // The table must exist, have rows and contain the field column; otherwise every
                // request that is neither locked nor failed gets "--".
                var dtValid = dt != null && dt.Columns.Contains(dataFieldName) && dt.Rows.Count > 0 && dt.Columns.Count > 0;
                if (dtValid)
                {

                    #region
                    // Ordinary matching keys rows by SecuCode, cut at the first dot unless
                    // secuCodeType is set, keeps the first row per key and skips rows whose first
                    // or second column is empty. Bond indicators whose type is not "1" take the
                    // other branch and build keys from market data.
                    if (dataSourceType != EnumIndicatorCategory.BOND || (dataSourceType == EnumIndicatorCategory.BOND && singleIndexType != false))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var dataRowKey = dr["SecuCode"].ToString();
                            if (!secuCodeType)
                            {
                                int dotIndex = dataRowKey.IndexOf(".");
                                dataRowKey = dotIndex > 0 ? dataRowKey.Remove(dotIndex) : dataRowKey;
                            }

                            if (!dataRowDic.ContainsKey(dataRowKey) && !string.IsNullOrEmpty(dr[0].ToString()) && !string.IsNullOrEmpty(dr[1].ToString()))
                            {
                                dataRowDic.Add(dataRowKey, dr);
                            }
                        }
                    }
                    else
                    {
                        // Bond keys are SecuCode plus the market suffix that QueryMarketRelation
                        // maps from TEXCH, or SecuCode plus SNAME when there is no TEXCH column,
                        // or SECURITYCODE otherwise. A TEXCH value missing from the map leaves the
                        // key empty, so such rows share the empty key and only the first is kept.
                        // Request codes are compared in full here because secuCodeType is true for
                        // bonds.
                        ClientCommonDataService cs = ClientCallBack.GetInstance().CommonDataService;
                        var securityList = cs.QueryMarketRelation();
                        foreach (DataRow dr in dt.Rows)
                        {
                            string detailSecuCode = "";
                            if (dt.Columns.Contains("TEXCH"))
                            {
                                var value = dr["TEXCH"].ToString();
                                if (securityList.ContainsKey(value))
                                {
                                   
                                    
                                    detailSecuCode = dr["SecuCode"].ToString() + securityList[value];
                                }

                            }
                            else if (dt.Columns.Contains("SNAME"))
                            {
                                detailSecuCode = dr["SecuCode"].ToString() + dr["SNAME"].ToString();

                            }
                            else
                            {
                                detailSecuCode = dr["SECURITYCODE"].ToString();
                            }
                            if (!dataRowDic.ContainsKey(detailSecuCode))
                            {
                                dataRowDic.Add(detailSecuCode, dr);
                            }
                        }

                    }

                    #endregion
                }


                foreach (var rqs in rqDate.Value)
                {

                    // The lock check comes first: if the user is not a debt member and the
                    // request's code contains a listed code, it gets a fixed lock marker whether
                    // data came back or the query failed.
                    if (!CyriTo.Authentication.IsDebtMember && ContainsConstrainedBondIndex(rqs.IndicatorCode))
                    {
                        rqs.RequestValue = "锁";
                    }
                    else if (isExcepioned)
                    {
                        rqs.RequestValue = excepionType;
                    }
                    else if (dtValid)
                    {
                        // The request code is cut the same way as the row keys, e.g. A.SH becomes
                        // A when secuCodeType is false; a dot at position 0 is not cut.
                        var rawDataSecucode = rqs.Parameters[0].ToString();
                        if (!secuCodeType)
                        {
                            int dotIndex = rawDataSecucode.IndexOf(".");
                            rawDataSecucode = dotIndex > 0 ? rawDataSecucode.Remove(dotIndex) : rawDataSecucode;
                        }
                        DataRow dr = null;

                        if (dataRowDic.TryGetValue(rawDataSecucode, out dr))
                        {
                            // An empty or DBNull cell gives a typed empty value from the column
                            // type; a filled cell is date-formatted and unit-scaled as in the
                            // financial method.
                            if (string.IsNullOrEmpty(dr[dataFieldName].ToString()))
                            {
                                var colType = dt.Columns[dataFieldName].DataType;
                                object emptyValue;
                                if (colType == typeof(string))
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                                }
                                else if (colType == typeof(DateTime))
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                                }
                                else
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                                }
                                rqs.RequestValue = emptyValue;
                            }
                            else
                            {
                                object row1Value = dr[dataFieldName];
                                if (dt.Columns[dataFieldName].DataType == typeof(DateTime))
                                {
                                    DateTime dateResult;
                                    if (DateTime.TryParse(row1Value.ToString(), out dateResult))
                                    {
                                        row1Value = dateResult.ToString("yyyy-MM-dd");
                                    }
                                }

                                if (rqs.Unit == 1 || rqs.Unit == 0)
                                {
                                    rqs.RequestValue = row1Value;

                                }
                                else
                                {
                                    //单位除
                                    if (row1Value != null)
                                    {
                                        decimal intRequestValue = 0;
                                        decimal.TryParse(row1Value.ToString(), out intRequestValue);
                                        intRequestValue = intRequestValue / rqs.Unit;

                                        rqs.RequestValue = intRequestValue;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // No row for this security in the result table.
                            rqs.RequestValue = "--";
                        }

                    }
                    else
                    {
                        // No usable table for this group.
                        rqs.RequestValue = "--";
                    }
                }
            }
            #endregion


            #region 取统计方法参数(走数据中心)

            // One statistics query per group: the first request sets source, returned columns,
            // statistics name and filters, and the results are matched back to all requests of the
            // group by security code.
            foreach (var item in statisticsRequests)
            {
                var hasIndicatorCode = false;
                var dataSourceType = default(EnumIndicatorCategory);
                string requestUniqueName = Guid.NewGuid().ToString();
                string dataFieldName = string.Empty;
                var secuCodeType = false;

                // The row limit is raised to Int32.MaxValue and the result table named by a fresh
                // GUID, which is how the table is found after the query.
                DataTransmission dt = new DataTransmission();
                dt.Filters = new List<Expression>();
                dt.MaxResult = Int32.MaxValue;
                dt.DataTableName = requestUniqueName;
                hasIndicatorCode = false;
                //组合指标参数
                foreach (var rq in item.Value)
                {

                    if (!hasIndicatorCode)
                    {
                        dt.DataSource = rq.Indicator.DataSourceEngName;

                        dataSourceType = GetIndexType(rq);

                        List<string> dataField = new List<string>();
                        // Bond sources return BONDCODE and TEXCH so that keys can be built as code
                        // plus market suffix; other sources return SECURITYCODE. The indicator's
                        // field is appended in both cases and is the column read for each request.
                        if (dataSourceType == EnumIndicatorCategory.BOND)
                        {
                            dataField.Add("BONDCODE");
                            dataField.Add("TEXCH");
                            secuCodeType = true;
                        }
                        else
                        {
                            dataField.Add("SECURITYCODE");
                            secuCodeType = false;
                        }
                        dataFieldName = rq.Indicator.FieldName;
                        dataField.Add(rq.Indicator.FieldName);
                        if (rq.Indicator.StaticName != null && rq.Indicator.StaticName.Length > 0)
                        {
                            dt.StatisticsEngName = rq.Indicator.StaticName;
                        }

                        // Parameters are processed only when the indicator has non-empty
                        // ParaMeters text; they are rewritten in place and serialised back into it
                        // below.
                        if (rq.Indicator.ParaMeters != null && rq.Indicator.ParaMeters.Length > 0)
                        {
                            //此处处理参数。
                            var paras = rq.ParameterObjs;
                            //处理是否是时间
                            foreach (var para in paras)
                            {
                                // Date-like type codes: short tokens are first replaced by method
                                // names of LordeRex.TimeParameter, e.g. N by GetLatestDay, P by
                                // GetLastTradingDate, E1W by GetOneWeekDateBeforeClosingDate.
                                // Tokens not listed stay as given.
                                if (para.Type.Equals("310") || para.Type.Equals("121") || para.Type.Equals("101")
                                    || para.Type.Equals("100") || para.Type.Equals("119") || para.Type.Equals("267")
                                  || para.Type.Equals("102") || para.Type.Equals("264"))
                                {

                                    if (para.DefaultValue.ToString() == "N")
                                    {
                                        para.DefaultValue = "GetLatestDay";
                                    }
                                    else if (para.DefaultValue.ToString() == "P")
                                    {
                                        para.DefaultValue = "GetLastTradingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "S")
                                    {
                                        para.DefaultValue = "GetListingFirstDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "YS")
                                    {
                                        para.DefaultValue = "GetThisYearFirstDay";
                                    }
                                    else if (para.DefaultValue.ToString() == "MS")
                                    {
                                        para.DefaultValue = "GetThisMonthFirstDay";
                                    }
                                    else if (para.DefaultValue.ToString() == "EP")
                                    {
                                        para.DefaultValue = "GetTradingDateBeforeClosingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "E1W")
                                    {
                                        para.DefaultValue = "GetOneWeekDateBeforeClosingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "E2W")
                                    {
                                        para.DefaultValue = "GetTwoWeekDateBeforeClosingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "E52W")
                                    {
                                        para.DefaultValue = "Get52WeekDateBeforeClosingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "E1M")
                                    {
                                        para.DefaultValue = "GetOneMonthDateBeforeClosingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "E3M")
                                    {
                                        para.DefaultValue = "GetThreeMonthDateBeforeClosingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "E6M")
                                    {
                                        para.DefaultValue = "GetSixMonthDateBeforeClosingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "E1Y")
                                    {
                                        para.DefaultValue = "GetOneYearDateBeforeClosingDate";
                                    }
                                    else if (para.DefaultValue.ToString() == "E3Y")
                                    {
                                        para.DefaultValue = "GetThreeYearDateBeforeClosingDate";
                                    }

                                    // Then an empty value becomes today and a parseable date is
                                    // reformatted. Anything else is treated as a method: the text
                                    // after the last dot is prefixed with the full name of the
                                    // TimeParameter type and evaluated by GetToolsMethodValue.
                                    // Example: N became GetLatestDay, has no dot, and is evaluated
                                    // as that method; a result that parses as a date is written as
                                    // yyyy-MM-dd, any other result restores the text before the
                                    // prefixing.
                                    if (para.DefaultValue == null || para.DefaultValue.ToString() == "")
                                    {
                                        para.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        DateTime dateValue;
                                        if (DateTime.TryParse(para.DefaultValue.ToString(), out dateValue))
                                        {
                                            para.DefaultValue = dateValue.ToString("yyyy-MM-dd");
                                        }
                                        else
                                        {
                                            var defVal = para.DefaultValue.ToString();
                                            para.DefaultValue = defVal.Substring(defVal.LastIndexOf(".") + 1);

                                            //处理本底带括号的默认值
                                            //写入参数是LordeRex.TimeParameter.GetLastTradingDateBeforeEnd(0)
                                            var finaldefault = string.Format("{0}.{1}", typeof(LordeRex.TimeParameter).FullName, para.DefaultValue);

                                            para.DefaultValue = LordeRex.GetMethodInfo.GetToolsMethodValue(finaldefault);
                                            if (DateTime.TryParse(para.DefaultValue.ToString(), out dateValue))
                                            {
                                                para.DefaultValue = dateValue.ToString("yyyy-MM-dd");
                                            }
                                            else
                                            {
                                                //处理时间取值
                                                para.DefaultValue = defVal;
                                            }
                                        }
                                    }

                                }
                            }
                            // The rewritten parameters are serialised back into the indicator's
                            // ParaMeters and turned into filter expressions by
                            // IndexDataService.GetExpress for the category; a null or empty result
                            // adds no filters.
                            rq.Indicator.ParaMeters = JSONHelper.SerializeObject(rq.ParameterObjs);
                            var filter = IndexDataService.GetExpress(rq.Indicator.ParaMeters, dataSourceType);
                            if (filter != null && filter.Count > 0)
                            {
                                dt.Filters.AddRange(filter);
                            }

                        }
                        dt.DataTableName = requestUniqueName;
                        dt.Fields = dataField.ToArray();
                        hasIndicatorCode = true;
                    }
                }
                var isExcepioned = false;
                var excepionType = string.Empty;
                LanraVel.ResultData resultData = null;
                // An exception is logged and marks the group as failed. A result whose ErrCode is
                // not Successfully is not an exception, so its requests get "--" rather than
                // "Error".
                try
                {
                    resultData = app.DataQuery.QueryStatics(dt);
                }
                catch (Exception ex)
                {
                    LogHelper.Error(string.Format("GetIndicatorValueByIndex方法，走统计的指标请求出现异常，请求的字符串为：{0 }详细信息： ", dt.ToString()), ex);
                    isExcepioned = true;
                    excepionType = "Error";
                }

                var dataRowDic = new Dictionary<string, DataRow>();

                var hasStaticsData = false;
                DataTable tempDataTable = null;
                if (resultData != null && resultData.ErrCode == LanraVel.ResultCode.Successfully)
                {

                    // The table is found by the GUID name; it must have rows and the field column
                    // for any matching to happen.
                    tempDataTable = resultData.Data.Tables[requestUniqueName];
                    hasStaticsData = tempDataTable != null && tempDataTable.Columns.Contains(dataFieldName) && tempDataTable.Rows.Count > 0 && tempDataTable.Columns.Count > 0;
                    if (hasStaticsData)
                    {

                        // Bond rows are keyed by BONDCODE plus the market suffix mapped from
                        // TEXCH; a market missing from the map leaves the bare BONDCODE. Other
                        // rows use SECURITYCODE cut at the first dot. In both cases the first row
                        // per key wins.
                        if (dataSourceType == EnumIndicatorCategory.BOND)
                        {
                            ClientCommonDataService commondataService = ClientCallBack.GetInstance().CommonDataService;
                            var securityMarketConvert = commondataService.QueryMarketRelation();
                            secuCodeType = true;
                            foreach (DataRow dr in tempDataTable.Rows)
                            {
                                string detailSecuCode = dr["BONDCODE"].ToString();
                                var secutables = dr["TEXCH"].ToString();
                                if (tempDataTable.Columns.Contains("TEXCH"))
                                {
                                    if (securityMarketConvert.ContainsKey(secutables))
                                    {
                                        detailSecuCode += securityMarketConvert[secutables];
                                    }
                                }
                                if (!dataRowDic.ContainsKey(detailSecuCode))
                                {
                                    dataRowDic.Add(detailSecuCode, dr);
                                }

                            }
                        }
                        else
                        {
                            foreach (DataRow dr in tempDataTable.Rows)
                            {
                                var dataRowKey = dr["SECURITYCODE"].ToString();
                                if (!secuCodeType)
                                {
                                    int dotIndex = dataRowKey.IndexOf(".");
                                    dataRowKey = dotIndex > 0 ? dataRowKey.Remove(dotIndex) : dataRowKey;
                                }

                                if (!dataRowDic.ContainsKey(dataRowKey))
                                {
                                    dataRowDic.Add(dataRowKey, dr);
                                }

                            }
                        }

                    }
                }



                foreach (var rqs in item.Value)
                {
                    if (isExcepioned)
                    {
                        rqs.RequestValue = excepionType;
                    }
                    else if (hasStaticsData)
                    {

                        // Same cut rule as the row keys, so both sides are compared in the same
                        // form.
                        var rawDataSecucode = rqs.Parameters[0].ToString();

                        if (!secuCodeType)
                        {
                            int dotIndex = rawDataSecucode.IndexOf(".");
                            rawDataSecucode = dotIndex > 0 ? rawDataSecucode.Remove(dotIndex) : rawDataSecucode;
                        }

                        DataRow dr = null;


                        if (dataRowDic.TryGetValue(rawDataSecucode, out dr))
                        {
                            if (string.IsNullOrEmpty(dr[dataFieldName].ToString()))
                            {
                                var colType = tempDataTable.Columns[dataFieldName].DataType;
                                object emptyValue;
                                if (colType == typeof(string))
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                                }
                                else if (colType == typeof(DateTime))
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                                }
                                else
                                {
                                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                                }
                                rqs.RequestValue = emptyValue;
                            }
                            else
                            {
                                object row1Value = dr[dataFieldName];
                                if (tempDataTable.Columns[dataFieldName].DataType == typeof(DateTime))
                                {
                                    DateTime dateResult;
                                    if (DateTime.TryParse(row1Value.ToString(), out dateResult))
                                    {
                                        row1Value = dateResult.ToString("yyyy-MM-dd");
                                    }
                                }


                                if (rqs.Unit == 1 || rqs.Unit == 0)
                                {
                                    rqs.RequestValue = row1Value;

                                }
                                else
                                {
                                    //单位除
                                    if (row1Value != null)
                                    {
                                        decimal intRequestValue = 0;
                                        decimal.TryParse(row1Value.ToString(), out intRequestValue);
                                        intRequestValue = intRequestValue / rqs.Unit;

                                        rqs.RequestValue = intRequestValue;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // No row for this security in the statistics result.
                            rqs.RequestValue = "--";
                        }
                    }
                    else
                    {
                        // The query failed to return a usable table for this group.
                        rqs.RequestValue = "--";
                    }

                }
            }

            #endregion
        }
        /// <summary>
        /// 判断指标类型
        /// </summary>
        /// <param name="rq"></param>
        /// <returns></returns>
        private static QuateMex.Util.EnumIndicatorCategory GetIndexType(BrisaTia.Entity.FunctionRequest rq)
        {
            var typeName = GetRequestTypeFromIndicatorCode(rq);
            var result = default(EnumIndicatorCategory);
            switch (typeName)
            {
                case "Stock":
                    result = EnumIndicatorCategory.STOCK;
                    break;
                case "Fund":
                    result = EnumIndicatorCategory.FUND;
                    break;
                case "Bond":
                    result = EnumIndicatorCategory.BOND;
                    break;
                case "Future":
                    result = EnumIndicatorCategory.FUTURE;
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// 通过分类代码判断类型
        /// </summary>
        /// <param name="rq"></param>
        /// <returns></returns>
        private static string GetRequestTypeFromIndicatorCode(BrisaTia.Entity.FunctionRequest rq)
        {
            string requestName = string.Empty;
            if (rq.Indicator.CategoryCode.StartsWith("101"))
            {
                requestName = "Stock";
            }
            else if (rq.Indicator.CategoryCode.StartsWith("102"))
            {
                requestName = "Fund";
            }
            else if (rq.Indicator.CategoryCode.StartsWith("103"))
            {
                requestName = "Bond";
            }
            else if (rq.Indicator.CategoryCode.StartsWith("104"))
            {
                requestName = "Future";
            }
            return requestName;
        }
        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <returns></returns>
        public static object GetIndicatorValue(string code,
                IList<ObjectParamter> dqList, string datasource, string fieldName)
        {
            DataTable table;
            List<string> fields = new List<string>();

            // The list is new, so fieldName is always the first requested column.
            if (!fields.Contains(fieldName))
            {
                fields.Add(fieldName);
            }


            List<Expression> selector = new List<Expression>();
            ///列插入
            string reportFieldName = fieldName;
            foreach (ObjectParamter oobj in dqList)
            {


                if (Consts.ParamDateTimeTypeCode.Contains(oobj.Type))
                {
                    DateTime dateValue;
                    if (DateTime.TryParse(oobj.DefaultValue.ToString(), out dateValue))
                    {
                        oobj.DefaultValue = dateValue;
                    }
                }
                else if (Consts.ParamLongTypeCode.Contains(oobj.Type))
                {
                    long intValue;
                    if (long.TryParse(oobj.DefaultValue.ToString(), out intValue))
                    {
                        oobj.DefaultValue = intValue;
                    }
                }

                ///是指标注入的指标参数
                if (oobj.Name == Convert.ToString(DataSourceParamCategoryExtension.SECURITYCODE))
                {
                    //注意，这是指标注入功能，的参数，过滤用的
                    if (!fields.Contains(oobj.Name))
                    {
                        fields.Add(oobj.Name);
                    }
                    selector.Add(oobj.ToExpression());

                }
                ///列插入指标
                else if (!string.IsNullOrEmpty(oobj.Name))
                {
                    selector.Add(oobj.ToExpression());
                }
                else
                {
                    // A nameless parameter's value is both requested and read as the result
                    // column; the last such parameter wins.
                    reportFieldName = oobj.DefaultValue.ToString();
                    if (!fields.Contains(oobj.DefaultValue.ToString()))
                    {
                        fields.Add(oobj.DefaultValue.ToString());
                    }
                }
            }
            DataTransmission dt = new DataTransmission();
            dt.DataSource = datasource;
            dt.Fields = fields.ToArray();
            dt.Selector = selector;

            List<DataTransmission> dts = new List<DataTransmission>();
            dts.Add(dt);
            DataSet ds = app.DataQuery.Query(dts);
            // No table or no rows gives null rather than a typed empty value.
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
            {
                return null;
            }
            table = ds.Tables[0];
            var rows = table.Select();
            if (rows.Length < 1)
            {
                var colType = table.Columns[fieldName].DataType;
                object emptyValue;
                if (colType == typeof(string))
                {
                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                }
                else if (colType == typeof(DateTime))
                {
                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                }
                else
                {
                    emptyValue = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                }
                return emptyValue;
            }


            return rows[0][reportFieldName];
        }

        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <returns></returns>
        public static object GetIndicatorValue(IList<ObjectParamter> dqList, string datasource, string fieldName)
        {
            DataTransmission dt = new DataTransmission();
            dt.DataSource = datasource;
            dt.Fields = new string[] { fieldName };
            foreach (ObjectParamter oobj in dqList)
            {
                dt.Filters.Add(oobj.ToExpression());
            }
            List<DataTransmission> dts = new List<DataTransmission>();
            dts.Add(dt);
            DataSet ds = app.DataQuery.Query(dts);
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
            {
                return null;
            }
            return ds.Tables[0].Rows[0][0];
        }

        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <returns></returns>
        public static object GetIndicatorValue(IList<DQParameter> dqList, string datasource, string fieldName)
        {
            DataTransmission dt = new DataTransmission();
            dt.DataSource = datasource;
            dt.Fields = new string[] { fieldName };
            foreach (DQParameter oobj in dqList)
            {
                dt.Filters.Add(BuildExpression(oobj));
            }
            List<DataTransmission> dts = new List<DataTransmission>();
            dts.Add(dt);
            DataSet ds = app.DataQuery.Query(dts);
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
            {
                return null;
            }
            return ds.Tables[0].Rows[0][0];
        }
        /// <summary>
        /// Translates one DQParameter into a query expression; a null parameter yields null. Like
        /// variants add % to the right or left of the value, e.g. ABC becomes ABC% for
        /// LikeVagueRight and %ABC for LikeVagueLeft. IN needs an object[] value and Between reads
        /// its first two elements; a null value makes both return null. Any operator not listed
        /// falls back to equality.
        /// </summary>
        private static Expression BuildExpression(DQParameter param)
        {
            if (param == null)
            {
                return null;
            }

            if (param.DQOperator == null) //默认为等号
            {
                // A missing operator is set to Equals on the parameter object itself, so the
                // caller's parameter keeps the change.
                param.DQOperator = DQOperator.Get(Operator.Equals);
            }

            if (param.DQOperator.Equals(Operator.Equals))
            {
                return Expression.Eq(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(Operator.NotEquals))
            {
                return Expression.NotEq(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(Operator.Less))
            {
                return Expression.Lt(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(Operator.Greater))
            {
                return Expression.Gt(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(Operator.LessOrEqual))
            {
                return Expression.Le(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(Operator.GreaterOrEqual))
            {
                return Expression.Ge(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(Operator.Like))
            {
                return Expression.Like(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(Operator.LikeVagueRight))
            {
                return Expression.Like(param.FieldName, param.Value + "%");
            }
            else if (param.DQOperator.Equals(Operator.LikeVagueLeft))
            {
                return Expression.Like(param.FieldName, "%" + param.Value);
            }
            else if (param.DQOperator.Equals(Operator.IN))
            {
                return param.Value == null ? null : Expression.In(param.FieldName, param.Value as object[]);
            }
            else if (param.DQOperator.Equals(Operator.Between))
            {
                return param.Value == null ? null : Expression.Between(param.FieldName, ((object[])param.Value)[0], ((object[])param.Value)[1]);
            }
            else
            {
                return Expression.Eq(param.FieldName, param.Value); //默认为等号
            }
        }

        /// <summary>
        /// Looks up an indicator row by English abbreviation in the cached indicator table:
        /// FilterDataTable copies the matching rows and the first one is returned, or null when
        /// none match.
        /// </summary>
        public static DataRow Get(string abbr)
        {
            DataTable dt = GetAllIndicators(null);
            DataTable fdt = dt.Clone();
            fdt = FilterDataTable(dt, abbr);
            if (fdt.Rows.Count <= 0)
            {
                return null;
            }
            return fdt.Rows[0];
        }
        /// <summary>
        /// Copies rows whose ENGABBR equals abbr, ignoring case, into an empty clone with the same
        /// columns; ImportRow leaves the cached source rows untouched.
        /// </summary>
        private static DataTable FilterDataTable(DataTable dt, string abbr)
        {
            DataTable fdt = dt.Clone();
            fdt.Clear();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                var r = dt.Rows[i];
                if (string.Compare(r["ENGABBR"].ToString(), abbr, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    fdt.ImportRow(r);
                }
            }
            return fdt;
        }
        /// <summary>
        /// 判断指标库中是否包含指定的categoryCode
        /// </summary>
        /// <param name="categoryCode"></param>
        /// <returns></returns>
        public static bool HasIndicators(string categoryCode)
        {
            DataTable dt = GetAllIndicators(categoryCode);
            return (null != dt && dt.Rows.Count > 0) ? true : false;
        }

        /// <summary>
        /// Returns the indicator table held in DomainCache under a fixed key.
        /// </summary>
        public static DataTable GetAllIndicators(string categoryCode)
        {
            DataTable ds = DomainCache.GetData<DataTable>("85E5124F-6230-4D61-BCEE-C8243C108BA4");
            // 返回结果
            return ds;
        }

        /// <summary>
        /// Passes empty row and source lists, together with the report date and securities, to
        /// BuildIndDataList and returns its result.
        /// </summary>
        public static IList<BrisaTia.Entity.IndDataEntity> GetValue(string[] abbrs, string[] securities, DateTime reportDate)
        {
            List<DataRow> inds = new List<DataRow>();
            List<string[]> datasources = new List<string[]>();
            return BuildIndDataList(inds, datasources, reportDate, securities);
        }

        /// <summary>
        /// Case-insensitive match of dataSourceCode against the first element of each entry; an
        /// empty list gives false.
        /// </summary>
        private static bool ExistsDataSource(string dataSourceCode, List<string[]> datasources)
        {
            foreach (string[] dataSource in datasources)
            {
                if (string.Compare(dataSourceCode, dataSource[0], true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        private static IList<BrisaTia.Entity.IndDataEntity> BuildIndDataList(IEnumerable<DataRow> inds, IEnumerable<string[]> datasources, DateTime reportDate, IEnumerable<string> securities)
        {
            return null;
        }

        /// <summary>
        /// Queries categories from OFF_FUNCCATEGORY and usable indicators (ISUSABLE = 1) from
        /// OFF_FUNCDETAIL in one call, each ordered by ORDERNUM and each result table named after
        /// its source, so callers can read the tables by those names.
        /// </summary>
        public static DataSet GetIndicatorTreeListDataSet()
        {
            DataTransmission dt1 = new DataTransmission();
            dt1.DataSource = "OFF_FUNCCATEGORY";
            dt1.DataTableName = dt1.DataSource;
            dt1.Orders.Add(new Order("ORDERNUM", true));

            DataTransmission dt2 = new DataTransmission();
            dt2.DataSource = "OFF_FUNCDETAIL";
            dt2.DataTableName = dt2.DataSource;
            dt2.Orders.Add(new Order("ORDERNUM", true));
            dt2.Filters = new List<Expression>();
            dt2.Filters.Add(Expression.Eq("ISUSABLE", 1));

            List<DataTransmission> dts = new List<DataTransmission>();
            dts.Add(dt1);
            dts.Add(dt2);
            return app.DataQuery.Query(dts);
        }

        /// <summary>
        /// Issues the same two queries as GetIndicatorTreeListDataSet but sets no DataTableName on
        /// either transmission.
        /// </summary>
        public DataSet GetIndicatorTreeListDataSetTest()
        {
            DataTransmission dt1 = new DataTransmission();
            dt1.DataSource = "OFF_FUNCCATEGORY";
            dt1.Orders.Add(new Order("ORDERNUM", true));

            DataTransmission dt2 = new DataTransmission();
            dt2.DataSource = "OFF_FUNCDETAIL";
            dt2.Orders.Add(new Order("ORDERNUM", true));
            dt2.Filters = new List<Expression>();
            dt2.Filters.Add(Expression.Eq("ISUSABLE", 1));

            List<DataTransmission> dts = new List<DataTransmission>();
            dts.Add(dt1);
            dts.Add(dt2);
            return app.DataQuery.Query(dts);
        }

        /// <summary>
        /// Trading days of exchange code CNSESH between startDate and endDate, both bounds
        /// inclusive through Ge and Le, returned as the DAT_TDATE column. dateSort is passed as the
        /// Order flag for DAT_TDATE, and the first table of the result is returned.
        /// </summary>
        public static DataTable GetTradingDayByTag(DateTime startDate, DateTime endDate, bool dateSort)
        {
            DataTransmission dt1 = new DataTransmission();
            dt1.DataSource = "MOD_TRADEDATE";
            dt1.Fields = new string[] { "DAT_TDATE" };
            List<Expression> dt1F = new List<Expression>();

            dt1F.Add(Expression.Eq("TEXCH", "CNSESH"));
            dt1F.Add(Expression.Ge("DAT_TDATE", startDate));
            dt1F.Add(Expression.Le("DAT_TDATE", endDate));

            dt1.Selector = dt1F;
            dt1.Orders.Add(new Order("DAT_TDATE", dateSort));

            List<DataTransmission> dts = new List<DataTransmission>();
            dts.Add(dt1);
            DataSet ds = app.DataQuery.Query(dts);

            return ds.Tables[0];
        }

        /// <summary>
        /// Builds report filters: the first parameter with type code "100" gets reportdate and the
        /// first with type "105" gets reporttype, each under that parameter's name. A type that is
        /// absent adds nothing; a null sequence gives null and an empty one an empty list.
        /// </summary>
        private static IList<DQParameter> BuildDicSqlParameters(string reportdate, string reporttype, IEnumerable<ParameterObj> parameterObjs)
        {
            if (null != parameterObjs)
            {
                IList<DQParameter> parameters = new List<DQParameter>();
                string paramter = GetParameterNameByType(parameterObjs, "100"); //报告日期参数名称
                if (!string.IsNullOrEmpty(paramter))
                {
                    parameters.Add(new DQParameter(paramter, reportdate));
                }

                paramter = GetParameterNameByType(parameterObjs, "105"); //报表类型参数名称
                if (!string.IsNullOrEmpty(paramter))
                {
                    parameters.Add(new DQParameter(paramter, reporttype));
                }

                return parameters;
            }
            return null;
        }
        /// <summary>
        /// Returns the name of the first parameter whose Type equals type ignoring case; null when
        /// none match or the sequence is null.
        /// </summary>
        private static string GetParameterNameByType(IEnumerable<ParameterObj> parameterObjs, string type)
        {
            if (null != parameterObjs)
            {
                foreach (ParameterObj item in parameterObjs)
                {
                    if (string.Compare(type, item.Type, true) == 0)
                    {
                        return item.Name;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获取PE_PB带状图数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetPE_PB_Bands_Data(string[] secuCode, DateTime startDate, DateTime endDate)
        {
            List<DataTransmission> dts = new List<DataTransmission>();
            string sourceName = "PE-DANDS-DAILY";
            for (int i = 0; i < secuCode.Length; i++)
            {
                DataTransmission dt1 = new DataTransmission();
                dt1.DataSource = sourceName;

                dt1.DataTableName = secuCode[i];
                dt1.StatisticsEngName = "PE_DANDS_DAILY_EX";
                List<Expression> dt1F = new List<Expression>();
                dt1F.Add(Expression.Ge("STARTDATE", startDate.ToString("yyyy-MM-dd")));
                dt1F.Add(Expression.Le("ENDDATE", endDate.ToString("yyyy-MM-dd")));
                dt1F.Add(Expression.Eq("SECURITYCODE", secuCode[i]));
                dt1.Filters = dt1F;

                dt1.Orders = new List<Order>();
                dt1.Orders.Add(new Order("TDAY", true));
                dts.Add(dt1);
            }
            return app.DataQuery.QueryStatics(dts).Data;
        }






        //获取证券数据
        public static DataTable GetSecuCodeInfo(string sourceName)
        {
            try
            {
                DataTransmission dt = new DataTransmission();
                //数据项来源

                dt.DataSource = sourceName;
                dt.DataTableName = "DT_SecuInfo";
                List<DataTransmission> dts = new List<DataTransmission>();
                dts.Add(dt);
                DataQuery dq = new DataQuery();

                return dq.Query(dts).Tables[0];
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return null;
        }
        #region data prepare
        /// <summary>
        /// 数据准备类
        /// </summary>
        private class DataTransmisionPrepare
        {
            private string dataSourceName;
            public string DataSourceName
            {
                get { return dataSourceName; }
                set { dataSourceName = value; }
            }

            private List<string> fields;

            public List<string> Fields
            {
                get { return fields; }
                set { fields = value; }
            }
            private List<ObjectParamter> fileters;
            public List<ObjectParamter> Fileters
            {
                get { return fileters; }
                set { fileters = value; }
            }

        }
        #endregion
    }
}
