/*
 * Resolves indicator definitions and spreadsheet-style function requests into queries against the
 * application's data-query service, then writes the results back. Indicator metadata comes from
 * OFF_FUNCDETAIL: the data source, the field name and a JSON parameter list. The single-value
 * GetIndicatorValue overloads build Expression filters from that metadata and return the first
 * cell. The batch methods GetIndicatorValue(List), GetFinancialIndicatorValueByIndex and
 * GetIndicatorValueByIndex group FunctionRequest objects and send one query per group. They index
 * the returned rows by key and set each request's RequestValue to a value, a typed empty
 * placeholder, "--", "Error" or "锁". The batch methods also rewrite the requests' parameter values
 * and indicator fields in place, so callers see the converted values afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanraVel;
using CyriTo;
using BrisaTia.Entity;
using LanraVel.Data;
using System.Data;
using GalraNix.XmlConfigData;
using BrisaTia.Utils;
using DorsaTec;
using BrisaTia.Entity.WebservicesEntity;
using GalraNix;
using GalraNix.Entity;
using GalraNix.Const;
using GalraNix.Enumerate;
using GalraNix.Globals;
using GalraNix.Helper;
using QuateMex.Entity;
using QuateMex.Util;
using QuateMex.DataService;
using DraviNix;
using LordeRex;


namespace BrisaTia.Dao
{
    /// <summary>
    /// Every method except GetIndicatorTreeListDataSetTest is static. Instances matter only for
    /// that method, and MarshalByRefObject lets such an instance be used by reference across
    /// application domains.
    /// </summary>
    [Serializable]
    public sealed class IndicatorDao : MarshalByRefObject
    {
        /// <summary>
        /// Resolved once, when the type is initialized. Every query in this class goes through
        /// app.DataQuery except GetSecuCodeInfo, which creates its own DataQuery.
        /// </summary>
        static readonly IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Holds indicator-code fragments, filled once by the static constructor and read only by
        /// ContainsConstrainedBondIndex. GetIndicatorValueByIndex uses that check to replace a
        /// value with "锁" when Authentication.IsDebtMember is false.
        /// </summary>
        private static List<string> BondNeedAuthenticationIndex;

        /// <summary>
        /// Runs before any static member is used, so the list is always populated when
        /// ContainsConstrainedBondIndex reads it.
        /// </summary>
        static IndicatorDao()
        {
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
        /// Matching is by substring, not equality. A longer indicator code that embeds any listed
        /// fragment also counts, and the loop stops at the first hit. A null indicatorCode throws
        /// NullReferenceException on Contains.
        /// </summary>
        private static bool ContainsConstrainedBondIndex(string indicatorCode)
        {
            bool flag = false;
            foreach (string index in BondNeedAuthenticationIndex)
            {
                if (indicatorCode.Contains(index))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 获取某个指标数据
        /// </summary>
        /// <param name="indicatorcode">指标编码</param>
        /// <returns></returns>
        public static DataSet GetGetIndicator(string indicatorcode)
        {
            // Selects OFF_FUNCDETAIL rows whose INDICATORCODE equals the code parsed as a long.
            // Convert.ToInt64 throws FormatException for non-numeric text and OverflowException
            // beyond the long range, while a null string becomes 0. The whole DataSet is returned,
            // and GetIndicatorValue(secuCode, field, ht) reads its first table's first row.
            List<Expression> exprs = new List<Expression>();
            exprs.Add(Expression.Eq("INDICATORCODE", Convert.ToInt64(indicatorcode)));
            DataTransmission dt2 = new DataTransmission();
            dt2.DataSource = "OFF_FUNCDETAIL";
            dt2.Selector = exprs;
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(dt2);
            DataSet ds2 = app.DataQuery.Query(list);
            return ds2;
        }

        /// <summary>
        /// 获取某个指标数据
        /// </summary>
        /// <param name="indicatorcode">指标编码</param>
        /// <returns></returns>
        public static Indicator GetGetIndicator(string indicatorcode,int index)
        {
            // Sends the same OFF_FUNCDETAIL query as the DataSet overload but maps the result to
            // an Indicator. The result is null when the code matches no row.
            DataTransmission dt = new DataTransmission();
            dt.DataSource = "OFF_FUNCDETAIL";
            List<Expression> exprs = new List<Expression>();
            exprs.Add(Expression.Eq("INDICATORCODE", Convert.ToInt64(indicatorcode)));
            dt.Selector = exprs;
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(dt);
            DataSet ds = app.DataQuery.Query(list);
            // Assumes the service returns at least one table; Tables[0] throws
            // IndexOutOfRangeException otherwise.
            return GetIndicatorFromDataSet(ds.Tables[0]);
        }

        /// <summary>
        /// Copies only INDICATORCODE, DATASOURCEENGNAME, FIELDNAME and PARAMETERS. Properties such
        /// as CategoryCode, StaticName and IndicatorType, which the batch methods read, are not set
        /// here.
        /// </summary>
        private static Indicator GetIndicatorFromDataSet(DataTable dt)
        {
            Indicator indicator = null;
            // With several rows each one overwrites the previous indicator, so the last row wins.
            // An empty table leaves the result null.
            foreach (DataRow dr in dt.Rows)
            {
                indicator = new Indicator();
                indicator.IndicatorCode = dr["INDICATORCODE"].ToString();
                indicator.DataSourceEngName = dr["DATASOURCEENGNAME"].ToString();
                indicator.FieldName = dr["FIELDNAME"].ToString();
                indicator.ParaMeters = dr["PARAMETERS"].ToString();
            }
            return indicator;
        }

        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <param name="secuCode">证券代码</param>
        /// <param name="field">指标编码</param>
        /// <param name="ht">参数</param>
        /// <returns></returns>
        public static object GetIndicatorValue(string secuCode, string field, Hashtable ht)
        {
            DataTransmission dt = new DataTransmission();
            dt.DataSource = "OFF_FUNCDETAIL";
            List<Expression> exprs = new List<Expression>();
            exprs.Add(Expression.Eq("INDICATORCODE", Convert.ToInt64(field)));
            dt.Selector = exprs;
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(dt);
            // Two-step lookup. The indicator's metadata row names the data source, the single
            // field to read and the JSON parameter definitions, and those drive the second query
            // built below.
            DataSet ds = GetGetIndicator(field);
            // An unknown indicator code gives null rather than an exception, as long as the code
            // itself parses as a long.
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return null;
            string parameters = ds.Tables[0].Rows[0]["PARAMETERS"].ToString();
            dt = new DataTransmission();
            dt.DataSource = ds.Tables[0].Rows[0]["DATASOURCEENGNAME"].ToString();//数据源
            List<Expression> exps = new List<Expression>();
            // An empty PARAMETERS column skips all parameter matching, so the second query filters
            // on SECURITYCODE alone.
            if (parameters != "")
            {
                // A JSON value that deserializes to null is treated as an empty definition list,
                // so only the appended company parameter can still match.
                List<ObjectParamter> parameterObjs = JSONHelper.DeserializeObject<List<ObjectParamter>>(parameters);
                if (parameterObjs == null)
                {
                    parameterObjs = new List<ObjectParamter>();
                }
                // Appends an INFOCOMPANY6577 definition, so a caller can filter on that column by
                // passing a matching key in ht even when the metadata does not declare it.
                ObjectParamter paramObj = new ObjectParamter();
                paramObj.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.INFOCOMPANY6577).ToString();
                paramObj.Description = "机构代码";
                paramObj.Name = ParameterEnumerate.DataSourceParamCategoryExtension.INFOCOMPANY6577.ToString();
                paramObj.DefaultValue = "";
                parameterObjs.Add(paramObj);
                // Names and keys are compared case-insensitively, and each match adds an equality
                // on the definition's spelling of the name. For example, definition "ReportDate"
                // and key "REPORTDATE" give Eq("ReportDate", ht["REPORTDATE"]). Keys that differ
                // only in case would each add their own condition. A null ht throws here, but only
                // when PARAMETERS is non-empty.
                foreach (ObjectParamter param in parameterObjs)
                {
                    foreach (string key in ht.Keys)
                    {
                        if (param.Name.ToLower() == key.ToLower())
                        {
                            exps.Add(Expression.Eq(param.Name, ht[key]));
                        }
                    }
                }
            }
            // The security filter is always added, whatever the parameters matched.
            exps.Add(Expression.Eq("SECURITYCODE", secuCode));
            dt.Selector = exps;
            // Exactly one column is requested, which is why the value can be read as Rows[0][0].
            dt.Fields = new string[] { ds.Tables[0].Rows[0]["FIELDNAME"].ToString() };
            list.Clear();
            list.Add(dt);
            ds = app.DataQuery.Query(list);
            // No table or no row becomes null, the same signal used for an unknown indicator.
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return null;
            return ds.Tables[0].Rows[0][0];
        }

        /// <summary>
        /// Builds a DataTable.Select filter term from a parameter's name, default value and sign.
        /// For Name "AMOUNT", DefaultValue 5 and Sign GreaterThan the result is "AMOUNT&gt;'5'".
        /// With ParaType "10" the quotes are dropped, giving "AMOUNT&gt;5". The value is inserted
        /// through string.Format, so a DateTime appears in its ToString form.
        /// </summary>
        private static string ToFilter(ObjectParamter para)
        {
            //means use default parameter value in sql statement replace of preparedstatement
            string itemParseStr = "{0}{2}'{1}'";
            switch (para.Sign)
            {
                case SignType.Equal:
                    // ParaType "10" selects the unquoted pattern. Every other ParaType keeps the
                    // value in single quotes.
                    if (para.ParaType == "10")
                    {
                        itemParseStr = "{0}{2}{1}";
                    }
                    return string.Format(itemParseStr, para.Name, para.DefaultValue, "=");
                case SignType.GreaterThanOrEqual:
                    if (para.ParaType == "10")
                    {
                        itemParseStr = "{0}{2}{1}";
                    }
                    return string.Format(itemParseStr, para.Name, para.DefaultValue, ">=");
                case SignType.GreaterThan:
                    if (para.ParaType == "10")
                    {
                        itemParseStr = "{0}{2}{1}";
                    }
                    return string.Format(itemParseStr, para.Name, para.DefaultValue, ">");

                case SignType.LessThanOrEqual:
                    if (para.ParaType == "10")
                    {
                        itemParseStr = "{0}{2}{1}";
                    }
                    return string.Format(itemParseStr, para.Name, para.DefaultValue, "<=");
                case SignType.LessThan:
                    if (para.ParaType == "10")
                    {
                        itemParseStr = "{0}{2}{1}";
                    }
                    return string.Format(itemParseStr, para.Name, para.DefaultValue, "<");

                case SignType.NotEqual:
                    if (para.ParaType == "10")
                    {
                        itemParseStr = "{0}{2}{1}";
                    }
                    return string.Format(itemParseStr, para.Name, para.DefaultValue, "<>");
                default:
                    break;
            }
            // Signs outside the six handled ones return null. When the caller concatenates that
            // null, it adds nothing to the filter text.
            return null;
        }


        public static void GetIndicatorValue(List<FunctionRequest> allRequests)
        {
            // Batch lookup in three phases. Each request is turned into a DataTransmisionPrepare,
            // and the prepares are merged per data source into one DataTransmission with combined
            // fields and IN filters. One Query call then runs all sources, and each request picks
            // its row from its source's table with the Select filter stored in FilterString. Each
            // request's DefautltField, FilterString, RequestValue and parameter DefaultValues are
            // written in place.
            List<ExcelKeyValueType<string, string>> tempStaticIndicator = new List<ExcelKeyValueType<string, string>>();
            //处理重复请求相同数据源的相同指标项的集合
            List<ExcelKeyValueType<string, DataTransmission>> keyValueList = new List<ExcelKeyValueType<string, DataTransmission>>();
            List<DataTransmisionPrepare> dataTransmisionPrepareList = new List<DataTransmisionPrepare>();
            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            List<Expression> exprList = new List<Expression>();
            #region
            foreach (FunctionRequest request in allRequests)
            {
                // One prepare per request, carrying its source, the columns to fetch and the named
                // parameters to turn into server-side filters.
                DataTransmisionPrepare dtp = new DataTransmisionPrepare();
                dtp.Fields = new List<string>();
                dtp.Fileters = new List<ObjectParamter>();
                string indicatorCode = request.Indicator.IndicatorCode;
                IList<ObjectParamter> parameterList = request.ParameterObjs;
                string dataSourceEngName = request.Indicator.DataSourceEngName;
                string fieldName = request.Indicator.FieldName;
                dtp.DataSourceName = dataSourceEngName;
                if (!dtp.Fields.Contains(fieldName))
                    dtp.Fields.Add(fieldName);
                string sqlFilterStr = string.Empty;

                string predicate = "";
                // The value column starts as the indicator's field. A parameter with an empty name
                // replaces it below with its DefaultValue.
                request.DefautltField = fieldName;
                // 拼接参数过滤条件
                foreach (ObjectParamter item in parameterList)
                {
                    // 时间类型转换
                    if (Consts.ParamDateTimeTypeCode.Contains(item.Type))
                    {
                        // Values whose Type is in Consts.ParamDateTimeTypeCode or
                        // ParamLongTypeCode become DateTime or long when they parse. Otherwise
                        // they stay as they were. The converted value is used both in the IN list
                        // and, through ToFilter, in the local Select text. A null DefaultValue
                        // throws on ToString.
                        DateTime dt;
                        if (DateTime.TryParse(item.DefaultValue.ToString(), out dt))
                            item.DefaultValue = dt;
                    }
                    else if (Consts.ParamLongTypeCode.Contains(item.Type))
                    {
                        long lt;
                        if (long.TryParse(item.DefaultValue.ToString(), out lt))
                            item.DefaultValue = lt;
                    }
                    // Company and security-code parameters are filtered twice: on the server
                    // through Fileters, and locally through sqlFilterStr. Their column is added to
                    // Fields so the local filter has a column to test.
                    if (item.Name == ParameterEnumerate.DataSourceParamCategoryExtension.INFOCOMPANY6577.ToString() ||
                        item.Name == ParameterEnumerate.DataSourceParamCategoryExtension.SECURITYCODE6579.ToString())
                    {
                        if (!dtp.Fields.Contains(item.Name))
                            dtp.Fields.Add(item.Name);
                        // The predicate joins terms only after the first one. First item "A='x'",
                        // then predicate " and ", then the second item gives "A='x' and B='y'".
                        sqlFilterStr = sqlFilterStr + predicate + ToFilter(item);

                        if (predicate == "")
                        {
                            predicate = " and ";
                        }
                        dtp.Fileters.Add(item);
                    }
                    else if (item.Type != "261")
                    {
                        // Parameters of type "261" never reach this branch and are dropped
                        // entirely. A named parameter becomes a server-side filter only. A
                        // nameless one names the column to return: its DefaultValue becomes both
                        // DefautltField and an extra fetched field.
                        if (!string.IsNullOrEmpty(item.Name))
                        {
                            dtp.Fileters.Add(item);
                        }
                        else
                        {
                            request.DefautltField = item.DefaultValue.ToString();
                            if (!dtp.Fields.Contains(item.DefaultValue.ToString()))
                                dtp.Fields.Add(item.DefaultValue.ToString());
                        }
                    }
                }
                // Stored for the Select call after the query. An empty string makes
                // DataTable.Select return every row of the source's table.
                request.FilterString = sqlFilterStr;
                dataTransmisionPrepareList.Add(dtp);
            }

            // Groups the prepares by data source. The list taken from TryGetValue is the same
            // object held in the dictionary, so removing and re-adding the key still leaves one
            // list per source holding all its prepares. A null DataSourceName throws
            // ArgumentNullException on the dictionary.
            Dictionary<string, List<DataTransmisionPrepare>> keyValuePair = new Dictionary<string, List<DataTransmisionPrepare>>();
            foreach (DataTransmisionPrepare pre in dataTransmisionPrepareList)
            {
                if (keyValuePair.ContainsKey(pre.DataSourceName))
                {
                    List<DataTransmisionPrepare> preList = new List<DataTransmisionPrepare>();
                    if (keyValuePair.TryGetValue(pre.DataSourceName, out preList))
                    {
                        preList.Add(pre);
                        keyValuePair.Remove(pre.DataSourceName);
                        keyValuePair.Add(pre.DataSourceName, preList);
                    }
                }
                else
                {
                    List<DataTransmisionPrepare> preList = new List<DataTransmisionPrepare>();
                    preList.Add(pre);
                    keyValuePair.Add(pre.DataSourceName, preList);
                }
            }

            // Builds one DataTransmission per source. Its fields are the union of every prepare's
            // fields, and its filters have one entry per parameter name.
            foreach (KeyValuePair<string, List<DataTransmisionPrepare>> pair in keyValuePair)
            {
                List<string> fieldList = new List<string>();
                Dictionary<string, List<ObjectParamter>> fetchDic = new Dictionary<string, List<ObjectParamter>>();
                string dataSourceName = pair.Key;
                DataTransmission dt2 = new DataTransmission();
                dt2.DataSource = dataSourceName;
                exprList = new List<Expression>();

                // Order matters only for Fields: the first occurrence fixes a column's position,
                // and later duplicates are skipped.
                foreach (DataTransmisionPrepare prepare in pair.Value)
                {
                    foreach (string field in prepare.Fields)
                    {
                        if (!fieldList.Contains(field))
                            fieldList.Add(field);
                    }
                    foreach (ObjectParamter op in prepare.Fileters)
                    {
                        // Fileters holds only parameters with a name, so op.Name is never empty
                        // here. Values with the same name collect into one list, so two requests
                        // with company values "A" and "B" give a single In(name, ["A","B"]).
                        // Repeated values are kept.
                        if (fetchDic.ContainsKey(op.Name))
                        {
                            List<ObjectParamter> opList = new List<ObjectParamter>();
                            fetchDic.TryGetValue(op.Name, out opList);
                            opList.Add(op);
                            fetchDic.Remove(op.Name);
                            fetchDic.Add(op.Name, opList);
                        }
                        else
                        {
                            List<ObjectParamter> opList = new List<ObjectParamter>();
                            opList.Add(op);
                            fetchDic.Add(op.Name, opList);
                        }
                    }
                }
                // Every requested column of every request on this source is fetched, because all
                // their rows come back in one table.
                dt2.Fields = fieldList.ToArray();

                foreach (KeyValuePair<string, List<ObjectParamter>> kvp in fetchDic)
                {
                    // Fewer than 200 values always become an IN condition. With 200 or more, the
                    // condition is added unless the key is exactly "SECURITYCODE", in which case
                    // that column is not filtered on the server and rows are narrowed only by the
                    // local Select. So 150 values give In(...), and 250 values under
                    // "SECURITYCODE" give no condition.
                    object[] param = kvp.Value.ConvertAll<object>(x => x.DefaultValue).ToArray();
                    if (param.Length < 200)
                        exprList.Add(Expression.In(kvp.Key, param));
                    else if (param.Length >= 200 
                        && kvp.Key != "SECURITYCODE"
                        )
                    {
                        exprList.Add(Expression.In(kvp.Key, param));
                    }
                }
                // exprList is created fresh for each source at the top of the loop, so conditions
                // never leak between sources.
                dt2.Selector = exprList;
                dataTransmissionList.Add(dt2);
            }



            #endregion

            //每批指标请求

            //用指标代码去取，每个取到了数据，在去接受方将数据索引到哪些地方
            DataSet ds = app.DataQuery.Query(dataTransmissionList);
            //然后存到结果集中
            foreach (FunctionRequest request in allRequests)
            {
                // Tables are looked up by the request's data source name. A missing or empty table
                // gives "--". A null DataSet from the query would throw here.
                DataTable dt = ds.Tables[request.Indicator.DataSourceEngName];
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Applies the request's FilterString locally to the shared table, because the
                    // server query merged the filters of many requests.
                    DataRow[] drs = dt.Select(request.FilterString);
                    // No matching row, or an empty value in the first match, yields an empty
                    // placeholder typed by the column: FixExcelEmptyValue for string, DateTime, or
                    // double for every other column type.
                    if (drs.Length < 1 || (drs.Length > 0 && string.IsNullOrEmpty(drs[0][request.DefautltField].ToString())))
                    {
                        Type tp = dt.Columns[request.DefautltField].DataType;
                        object objtype = null;
                        if (tp == typeof(string))
                        {
                            objtype = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                        }
                        else if (tp == typeof(DateTime))
                        {
                            objtype = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                        }
                        else
                        {
                            objtype = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                        }
                        request.RequestValue = objtype;
                    }
                    else
                    {
                        // When several rows match, the first one in table order supplies the
                        // value.
                        request.RequestValue = drs[0][request.DefautltField];
                    }
                }
                else
                {
                    // "--" marks a source that returned no table or no rows, which is distinct
                    // from the typed placeholder for an empty cell.
                    request.RequestValue = "--";
                }

            }
        }

        /// <summary>
        /// 获取财务指标值
        /// </summary>
        /// <param name="allRequests"></param>
        public static void GetFinancialIndicatorValueByIndex(List<FunctionRequest> allRequests)
        {
            // Financial batch path. Requests are grouped by report date, and each group is sent as
            // one "$-rpt" text request through QueryIndicate. Parameters[0] of each request is its
            // security code and Parameters[1] is its item code, which is also the column read from
            // the result. The result rows are indexed by "table name|SecuCode" and matched with
            // "FunctionName|Parameters[0]".
            List<ExcelKeyValueType<string, string>> tempStaticIndicator = new List<ExcelKeyValueType<string, string>>();

            //按报告期分组
            Dictionary<string, List<FunctionRequest>> dicRequests = new Dictionary<string, List<FunctionRequest>>();
            // Requests sharing GetReportDate() end up in one request string. A null report date
            // would throw on the dictionary.
            foreach (FunctionRequest item in allRequests)
            {
                FunctionRequest request = item;
                string reportDate = request.GetReportDate();
                if (dicRequests.ContainsKey(reportDate))
                {
                    dicRequests[reportDate].Add(request);
                }
                else
                {
                    List<FunctionRequest> requestList = new List<FunctionRequest>();
                    requestList.Add(request);
                    dicRequests.Add(reportDate, requestList);
                }
            }

            //每组分批请求  
            foreach (KeyValuePair<string, List<FunctionRequest>> kv in dicRequests)
            {
                //是否需要定型到合并或者调整前调整后
                bool isReady = false;
                // Per-group accumulators. type is fixed once per group by the first request that
                // settles isReady.
                StringBuilder itemCodes = new StringBuilder();
                List<string> secoCodes = new List<string>();
                Dictionary<string, List<object>> functionAndItemCodes = new Dictionary<string, List<object>>();
                object type = string.Empty;
                foreach (FunctionRequest item in kv.Value)
                {
                    FunctionRequest request = item;

                    // Security codes are kept distinct within the group, in first-seen order.
                    if (!secoCodes.Contains(request.Parameters[0])) secoCodes.Add(request.Parameters[0]);

                    //处理参数问题
                    foreach (var para in request.ParameterObjs)
                    {
                        // Type "261" and company parameters are left untouched. Every other
                        // parameter is normalized in place on the request's ParameterObjs.
                        if (para.Type == "261" || para.Name.Equals(ParameterEnumerate.DataSourceParamCategoryExtension.INFOCOMPANY6577.ToString()))
                            continue;
                        // Types "106", "274", "275" and "219" map the price labels to codes:
                        // 不复权→"1", 前复权→"3", 后复权→"2", 净价→"1", 全价→"2". Any other text, including an
                        // already mapped code, passes through unchanged, so running this a second
                        // time on the same request leaves it as is.
                        if (para.Type.Equals("106") || para.Type.Equals("274") || para.Type.Equals("275") || para.Type.Equals("219"))//财务指标中取值的AdjustFlag值有所不同
                        {
                            string tempCode1 = para.DefaultValue.ToString();
                            string secondCode1 = string.Empty;
                            switch (tempCode1)
                            {
                                case "不复权":
                                    secondCode1 = "1";
                                    break;
                                case "前复权":
                                    secondCode1 = "3";
                                    break;
                                case "后复权":
                                    secondCode1 = "2";
                                    break;
                                case "净价":
                                    secondCode1 = "1";
                                    break;
                                case "全价":
                                    secondCode1 = "2";
                                    break;
                                default:
                                    secondCode1 = tempCode1;
                                    break;
                            }
                            para.DefaultValue = secondCode1;
                        }



                        if (para.Type.Equals("121") || para.Type.Equals("119") || para.Type.Equals("100"))
                        {
                            //日期，时点
                            if (para.DefaultValue.Equals("LordeRex.TimeParameter.GetLatestPhase"))
                            {
                                // Types "121", "119" and "100" are date parameters. The marker
                                // text "LordeRex.TimeParameter.GetLatestPhase" becomes "N", and
                                // everything else is normalized to yyyy-MM-dd below.
                                para.DefaultValue = "N";
                            }
                            else
                            {
                                // An empty value means today. A value DateTime.TryParse accepts,
                                // under the current culture, is reformatted.
                                if (para.DefaultValue == null || para.DefaultValue.ToString() == "")
                                {
                                    para.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    DateTime dateTime;
                                    if (DateTime.TryParse(para.DefaultValue.ToString(), out dateTime))
                                    {
                                        para.DefaultValue = dateTime.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        // Otherwise only the text after the last "." is kept and
                                        // parsed again, so "Prefix.Name" becomes "Name". If that
                                        // still fails to parse, the shortened text stays as the
                                        // value.
                                        string tempStr = para.DefaultValue.ToString();
                                        para.DefaultValue = tempStr.Substring(tempStr.LastIndexOf(".") + 1);
                                        if (DateTime.TryParse(para.DefaultValue.ToString(), out dateTime))
                                        {
                                            para.DefaultValue = dateTime.ToString("yyyy-MM-dd");
                                        }
                                    }
                                }
                            }
                        }


                        //合并或者调整
                        if (para.Type.Equals("314"))
                        {
                            // Type "314" maps 调整前 to the integer 1 and 调整后 to the integer 2. Other
                            // values are left alone. The values become ints, not strings.
                            if (para.DefaultValue.Equals("调整前"))
                            {
                                para.DefaultValue = 1;
                            }
                            else if (para.DefaultValue.Equals("调整后"))
                            {
                                para.DefaultValue = 2;
                            }
                        }
                    }

                    //拼在一起
                    string functionName = request.FunctionName;
                    // Maps each function name to its distinct item codes. List<object>.Contains
                    // uses Equals, so repeated string codes are stored once.
                    if (functionAndItemCodes.ContainsKey(functionName))
                    {
                        if (!functionAndItemCodes[functionName].Contains(request.Parameters[1]))
                        {
                            functionAndItemCodes[functionName].Add(request.Parameters[1]);
                        }
                    }
                    else
                    {
                        List<object> tmp = new List<object>();
                        tmp.Add(request.Parameters[1]);
                        functionAndItemCodes.Add(functionName, tmp);
                    }


                    //需要定型到合并或者调整前调整后
                    if (!isReady && isContainsReportType(request.ParameterObjs))
                    {
                        // The group's type is taken from the first request whose parameters
                        // include a type "115" entry: Parameters[3] when it has four values,
                        // Parameters[2] when it has three. A request without "115" seen before
                        // that sets type to 1 and closes the choice. So if the first request lacks
                        // "115", the whole group uses 1 even if later requests carry one. A "115"
                        // request with another parameter count leaves the choice open for the next
                        // request.
                        try
                        {
                            if (request.Parameters.Length == 4)
                            {
                                type = request.Parameters[3];
                                isReady = true;
                            }
                            else if (request.Parameters.Length == 3)
                            {
                                type = request.Parameters[2];
                                isReady = true;
                            }
                        }
                        catch (Exception exc)
                        {
                            throw;
                        }
                    }
                    else if (!isReady)
                    {
                        // Default report type for groups whose leading request has no type "115"
                        // parameter.
                        type = 1;
                        isReady = true;
                    }
                }

                //轮询请求数据并赋值

                //调用获取指标值

                var secCodes = DataHelper.ConvertList2StringExceptEmpty(secoCodes, ",");
                // Functions and their item groups are appended in the same loop, so the i-th
                // function lines up with the i-th "|"-separated group. F1→[a,b] and F2→[c] give
                // "F1,F2" and "a,b|c".
                StringBuilder functions = new StringBuilder();
                StringBuilder functionitems = new StringBuilder();
                foreach (KeyValuePair<string, List<object>> fi in functionAndItemCodes)
                {
                    functions.Append(fi.Key + ",");
                    functionitems.Append(DataHelper.ConvertList2String<object>(fi.Value, ",") + "|");
                }
                // Drops the trailing "," and "|". A group always has at least one request, so both
                // builders are non-empty here.
                functions.Remove(functions.Length - 1, 1);
                functionitems.Remove(functionitems.Length - 1, 1);
                string indStr = string.Empty;

                // Each "$key=value" pair goes on its own line, separated by Environment.NewLine.
                // The report date in the text is the group's dictionary key.
                indStr = string.Format("$-rpt{0}$name=FinancialBatchReport{0}$SecuCode={1}{0}$Funtions={2}{0}$ItemsCode={3}{0}$Type={4}{0}$ReportDate={5}{0}", Environment.NewLine
                                    , secCodes
                                    , functions
                                    , functionitems
                                    , type
                                    , kv.Key);

                if (secCodes.Contains("Fet"))
                {
                    Console.WriteLine("Error");
                }
                // isError is set only when QueryIndicate throws. errorMsg then becomes the value
                // for every request in the group.
                bool isError = false;
                string errorMsg = string.Empty;

                DataSet ds = new DataSet();
                // The request text is logged before sending and logged again with the returned
                // DataSet. On an exception ds keeps the empty DataSet created above, so the
                // indexing loop below finds no tables.
                try
                {
                    LogHelper.SendIndRequestDebug(indStr);//load the request string to log file
                    ds = app.DataQuery.QueryIndicate(indStr) as DataSet;

                    LogHelper.ReceivedIndDebug(indStr, ds);//load the request string to log file
                }
                catch (Exception exc)
                {
                    LogHelper.Error(string.Format("GetFinancialIndicatorValueByIndex方法，指标请求出现异常，请求的字符串为：{0 }详细信息： ", indStr), exc);
                    errorMsg = "Error";
                    isError = true;
                }

                // Indexes every row of every returned table under "TableName|SecuCode". Only the
                // first row per key is kept, and tables without rows or columns are skipped.
                Dictionary<string, DataRow> dic = new Dictionary<string, DataRow>();
                //索引
                for (int i = 0; i < ds.Tables.Count; i++)
                {
                    DataTable singleTb = ds.Tables[i];
                    bool exsits = singleTb != null && singleTb.Rows.Count > 0 && singleTb.Columns.Count > 0;
                    if (exsits)
                    {
                        foreach (DataRow wawa in singleTb.Rows)
                        {
                            // For a request to find its row, a table must be named after its
                            // function and the row's SecuCode must equal Parameters[0] exactly,
                            // with no trimming of suffixes.
                            string singleKey = string.Format("{0}|{1}", singleTb.TableName, wawa["SecuCode"]);
                            if (!dic.ContainsKey(singleKey))
                            {
                                dic.Add(singleKey, wawa);
                            }
                        }
                    }
                }



                foreach (FunctionRequest item in kv.Value)
                {
                    FunctionRequest request = item;
                    // The item code doubles as the column name read from the matched row.
                    string itemCode = request.Parameters[1].ToString();

                    // A failed query marks the whole group with errorMsg, before any lookup is
                    // tried.
                    if (isError)
                    {
                        request.RequestValue = errorMsg;
                    }
                    else
                    {
                        // Builds the same "function|security" form as the index keys above. No row
                        // under that key gives "--".
                        string key = string.Format("{0}|{1}", request.FunctionName, request.Parameters[0]);
                        DataRow dr = null;
                        //在结果集中取值
                        if (dic.TryGetValue(key, out dr))
                        {
                            // An empty cell gives the typed placeholder, chosen by the column's
                            // type in the same way as in the single-source batch path.
                            if (string.IsNullOrEmpty(dr[itemCode].ToString()))
                            {
                                Type tp = dr.Table.Columns[itemCode].DataType;
                                object objtype = null;
                                if (tp == typeof(string))
                                {
                                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                                }
                                else if (tp == typeof(DateTime))
                                {
                                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                                }
                                else
                                {
                                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                                }
                                request.RequestValue = objtype;
                            }
                            else
                            {
                                // DateTime columns are returned as yyyy-MM-dd strings when their
                                // text parses. Every other type is returned as stored.
                                object obj = dr[itemCode];
                                if (dr.Table.Columns[itemCode].DataType == typeof(DateTime))
                                {
                                    DateTime datetime;
                                    if (DateTime.TryParse(obj.ToString(), out datetime)) obj = datetime.ToString("yyyy-MM-dd");
                                }
                                request.RequestValue = obj;
                                //取单位的处理
                                if (request.Unit == 1 || request.Unit == 0)
                                {
                                    request.RequestValue = obj;
                                }
                                else
                                {
                                    // For a Unit other than 0 or 1 the value is parsed as decimal
                                    // and divided by Unit, so 1500000 with Unit 10000 gives 150.
                                    // Text that does not parse leaves rtObj at 0, so the result is
                                    // 0.
                                    if (obj != null)
                                    {
                                        decimal rtObj = 0;
                                        decimal.TryParse(obj.ToString(), out rtObj);
                                        rtObj = rtObj / request.Unit;
                                        request.RequestValue = rtObj;
                                    }
                                }
                            }

                        }
                        else
                        {
                            request.RequestValue = "--";
                        }
                    }
                }

            }

        }

        private static bool isContainsReportType(List<ObjectParamter> parameterList)
        {
            // Returns true on the first parameter whose Type is exactly "115". A null list throws.
            foreach (ObjectParamter op in parameterList)
            {
                if (op.Type == "115")
                {
                    return true;
                }
            }
            return false;
        }

        public static void GetIndicatorValueByIndex(List<FunctionRequest> allRequests)
        {
            // Batch path for general indicators. Requests are split by GetIdentity() into
            // data-source groups and statistic groups. A data-source group is sent as one "$-fun"
            // text request through QueryIndicate. A statistic group becomes one DataTransmission
            // sent through QueryStatics. In both, the group's settings come from its first request
            // only, and every request then reads its value from the shared result by security
            // code.
            List<ExcelKeyValueType<string, string>> tempStaticIndicator = new List<ExcelKeyValueType<string, string>>();

            //先按数据源分组
            Dictionary<string, List<FunctionRequest>> dicRequests = new Dictionary<string, List<FunctionRequest>>();
            Dictionary<string, List<FunctionRequest>> statisticRequests = new Dictionary<string, List<FunctionRequest>>();
            foreach (FunctionRequest item in allRequests)
            {
                FunctionRequest request = item;
                // Requests are grouped by GetIdentity(), not by the data source name, despite the
                // variable's name.
                string dataSourceEngName = request.GetIdentity();
                bool isCategory = false;

                // IndicatorType "1", or an empty StaticName, sends the request down the
                // data-source path. The statistics path is used only when a StaticName is set and
                // IndicatorType is not "1".
                if (request.Indicator.IndicatorType!=null && request.Indicator.IndicatorType.Equals("1"))//type==1，数据源类
                {
                    isCategory = true;
                }
                else if (string.IsNullOrEmpty(request.Indicator.StaticName))
                {
                    isCategory = true;
                }

                // Both branches group by the same identity key, just into different dictionaries.
                if (isCategory)
                {//数据源类 
                    if (dicRequests.ContainsKey(dataSourceEngName))
                    {
                        dicRequests[dataSourceEngName].Add(request);
                    }
                    else
                    {
                        List<FunctionRequest> requestList = new List<FunctionRequest>();
                        requestList.Add(request);
                        dicRequests.Add(dataSourceEngName, requestList);
                    }
                }
                else
                {//统计类
                    if (statisticRequests.ContainsKey(dataSourceEngName))
                    {
                        statisticRequests[dataSourceEngName].Add(request);
                    }
                    else
                    {
                        List<FunctionRequest> requestList = new List<FunctionRequest>();
                        requestList.Add(request);
                        statisticRequests.Add(dataSourceEngName, requestList);
                    }
                }
            }


            //后续相同数据源的查询分开分成几个：参数不同的单独一组
            foreach (KeyValuePair<string, List<FunctionRequest>> kv in dicRequests)
            {
                // Per-group state. isIndustryClassIndex only marks that the first request has been
                // processed, so the indicator code, category, parameters and value field of the
                // whole group come from that request.
                bool isRequestBondBasicIndex = false;

                StringBuilder secuCodeStr = new StringBuilder();
                bool isIndustryClassIndex = false;
                string indicatorCode = string.Empty;
                EnumIndicatorCategory indexCategory = default(EnumIndicatorCategory);
                // A fresh GUID names the result table, so this group's table can be found by name
                // in the returned DataSet.
                string dataSourceName = Guid.NewGuid().ToString();
                string valueField = string.Empty;
                StringBuilder sb = new StringBuilder();
                bool isBankIndicator = false;
                foreach (FunctionRequest item in kv.Value)
                {
                    FunctionRequest request = item;
                    // Every request's Indicator.DataSourceEngName is overwritten with the GUID
                    // before the TableName line below reads it. The TableName sent is therefore
                    // the GUID, and the original source name is gone from the request afterwards.
                    request.Indicator.DataSourceEngName = dataSourceName;

                    // Every request's security code is sent, duplicates included, as a
                    // comma-separated list.
                    secuCodeStr.Append(request.Parameters[0] + ",");

                    // Only the first request of the group builds the indicator line.
                    if (!isIndustryClassIndex)
                    {
                        indicatorCode = request.Indicator.IndicatorCode;
                        indexCategory = GetIndexType(request);
                        valueField = request.Indicator.FieldName;

                        // Non-bond indicators are keyed by SECURITYCODE and bond indicators by
                        // BONDCODE. For bonds, IndicatorType "1" also selects the simpler
                        // row-keying used for non-bonds below.
                        if (indexCategory != EnumIndicatorCategory.BOND)
                        {
                            sb.AppendFormat("$KeyField={0},TableName={1},", "SECURITYCODE", request.Indicator.DataSourceEngName);
                        }
                        else//债券的取值
                        {
                            isBankIndicator = "1".Equals(request.Indicator.IndicatorType);
                            sb.AppendFormat("$KeyField={0},TableName={1},", "BONDCODE", request.Indicator.DataSourceEngName);

                        }

                        // Parameter values are normalized with the same mappings as the financial
                        // path and then written as "name=value" pairs after the KeyField and
                        // TableName pair.
                        foreach (ObjectParamter item1 in request.ParameterObjs)
                        {
                            if (item1.Type == "261" || item1.Name.Equals(ParameterEnumerate.DataSourceParamCategoryExtension.INFOCOMPANY6577.ToString()))
                                continue;
                            if (item1.Type.Equals("106") || item1.Type.Equals("274") || item1.Type.Equals("275") || item1.Type.Equals("219"))
                            {
                                string tempCode1 = item1.DefaultValue.ToString();
                                string secondCode1 = string.Empty;
                                switch (tempCode1)
                                {
                                    case "不复权":
                                        secondCode1 = "1";
                                        break;
                                    case "前复权":
                                        secondCode1 = "3";
                                        break;
                                    case "后复权":
                                        secondCode1 = "2";
                                        break;
                                    case "净价":
                                        secondCode1 = "1";
                                        break;
                                    case "全价":
                                        secondCode1 = "2";
                                        break;
                                    default:
                                        secondCode1 = tempCode1;
                                        break;
                                }
                                // For the price-label parameters the name is also replaced: "type"
                                // for bonds, "AdjustFlag" for every other category. Whatever name
                                // the parameter had is lost.
                                if (indexCategory == EnumIndicatorCategory.BOND)
                                {
                                    item1.Name = "type";
                                }
                                else
                                {
                                    item1.Name = "AdjustFlag";
                                }
                                item1.DefaultValue = secondCode1;
                            }

                            if (item1.Type.Equals("121") || item1.Type.Equals("119") || item1.Type.Equals("100"))
                            {
                                //日期，时点
                                if (item1.DefaultValue.Equals("LordeRex.TimeParameter.GetLatestPhase"))
                                {
                                    item1.DefaultValue = "N";
                                }
                                else
                                {
                                    if (item1.DefaultValue == null || item1.DefaultValue.ToString() == "")
                                    {
                                        item1.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        DateTime dateTime;
                                        if (DateTime.TryParse(item1.DefaultValue.ToString(), out dateTime))
                                        {
                                            item1.DefaultValue = dateTime.ToString("yyyy-MM-dd");
                                        }
                                        else
                                        {
                                            string tempStr = item1.DefaultValue.ToString();
                                            item1.DefaultValue = tempStr.Substring(tempStr.LastIndexOf(".") + 1);
                                            if (DateTime.TryParse(item1.DefaultValue.ToString(), out dateTime))
                                            {
                                                item1.DefaultValue = dateTime.ToString("yyyy-MM-dd");
                                            }
                                        }

                                    }
                                }
                            }


                            //合并或者调整
                            if (item1.Type.Equals("314"))
                            {
                                if (item1.DefaultValue.Equals("调整前"))
                                {
                                    item1.DefaultValue = 1;
                                }
                                else if (item1.DefaultValue.Equals("调整后"))
                                {
                                    item1.DefaultValue = 2;
                                }
                            }

                            // Type "314" values are ints by this point, and ToString turns them
                            // into "1" or "2" in the text.
                            string paramName = item1.Name;

                            bool isPublicName = string.IsNullOrEmpty(item1.Name);//如果为空 则为参数标识
                            string paramValue = item1.DefaultValue.ToString();


                            // A nameless parameter becomes "FieldName=value" and also replaces
                            // valueField, the column read from the result. For example, a first
                            // parameter named AdjustFlag and a nameless one with value F give
                            // "...,AdjustFlag=1,FieldName=F," before the trailing comma is cut.
                            if (isPublicName)
                            {
                                sb.AppendFormat("FieldName={0},", paramValue);
                                valueField = paramValue;
                            }
                            else
                            {
                                sb.AppendFormat("{0}={1},", paramName, paramValue);
                            }


                        }
                        // The bond-basic flag, set for IndexType 1 or a bond category, keeps
                        // security codes whole when rows and requests are matched. Otherwise
                        // everything from the first "." on is cut from both sides.
                        string reqType = GetRequestTypeFromIndicatorCode(request);
                        if (request.Indicator.IndexType == 1 || reqType.ToUpper().Equals("BOND"))
                        {
                            isRequestBondBasicIndex = true;
                        }
                        // Marks the first request as processed, so later requests only add their
                        // security codes.
                        isIndustryClassIndex = true;
                    }
                }
                // Removes the trailing comma of the last pair and ends the line. The group is
                // never empty, so both builders have something to remove.
                sb.Remove(sb.Length - 1, 1);
                sb.AppendFormat("{0}", Environment.NewLine);
                secuCodeStr.Remove(secuCodeStr.Length - 1, 1);
                string instStr = string.Empty;

                // The request text has lines "$-fun", "$name=<indicator code>" and
                // "$secucode=<codes>", then the "$KeyField=..." line built above.
                instStr = string.Format("$-fun{0}$name={1}{0}$secucode={2}{0}{3}", Environment.NewLine, indicatorCode, secuCodeStr, sb);

                bool isError = false;
                string errorMsg = string.Empty;

                DataSet ds = new DataSet();
                if (secuCodeStr.ToString().Contains("Fet"))
                {
                    Console.WriteLine("");
                }
                // On an exception ds is set to null, so no table is found and every request that
                // is not locked gets "Error".
                try
                {
                    LogHelper.SendIndRequestDebug(instStr);//load the request string to log file
                    ds = app.DataQuery.QueryIndicate(instStr) as DataSet;
                    LogHelper.ReceivedIndDebug(instStr, ds);
                }
                catch (Exception exc)
                {
                    LogHelper.Error(string.Format("GetIndicatorValueByIndex方法，指标请求出现异常，请求的字符串为：{0 }详细信息： ", instStr), exc);
                    ds = null;
                    errorMsg = "Error";
                    isError = true;
                }

                DataTable dt = null;
                // The result table is found only under the GUID name sent as TableName.
                if (ds != null && ds.Tables.Contains(dataSourceName)) dt = ds.Tables[dataSourceName];

                Dictionary<string, DataRow> dic = new Dictionary<string, DataRow>();
                // Rows are used only when the table exists, has at least one row and contains the
                // value column. Otherwise every request that is not locked or in error gets "--".
                bool exsits = dt != null && dt.Columns.Contains(valueField) && dt.Rows.Count > 0 && dt.Columns.Count > 0;
                if (exsits)
                {
                    // Non-bond indicators, and bond indicators with IndicatorType "1", are keyed
                    // by SecuCode. Unless the bond-basic flag is set, the key is cut at the first
                    // ".", so "ABC.X" becomes "ABC".
                    if (indexCategory != EnumIndicatorCategory.BOND || (indexCategory == EnumIndicatorCategory.BOND && isBankIndicator))
                    {

                        foreach (DataRow dr in dt.Rows)
                        {
                            string secuCode = dr["SecuCode"].ToString();
                            if (!isRequestBondBasicIndex)
                            {
                                int index = secuCode.IndexOf(".");
                                secuCode = index > 0 ? secuCode.Remove(index) : secuCode;
                            }

                            if (!dic.ContainsKey(secuCode))
                            {
                                // A row is indexed only when its first two columns are both
                                // non-empty. The first qualifying row per key wins.
                                if (!string.IsNullOrEmpty(dr[0].ToString()) && !string.IsNullOrEmpty(dr[1].ToString()))
                                {
                                    dic.Add(secuCode, dr);
                                }
                            }
                        }
                    }
                    else
                    {

                        //对于银行间市场的债券，无法取得字段TEXCH 
                        ClientCommonDataService ser = ClientCallBack.GetInstance().CommonDataService;
                        // For other bonds the key is SecuCode plus the suffix that
                        // QueryMarketRelation maps the row's TEXCH value to. Without a TEXCH
                        // column, SNAME is appended instead, and without either the key is
                        // SECURITYCODE.
                        Dictionary<string, string> exchDB = ser.QueryMarketRelation();

                        foreach (DataRow dr in dt.Rows)
                        {
                            string secuCode = "";
                            if (dt.Columns.Contains("TEXCH"))
                            {
                                string texh = dr["TEXCH"].ToString();
                                if (exchDB.ContainsKey(texh))
                                {
                                    secuCode = dr["SecuCode"].ToString() + exchDB[texh];
                                }
                                else
                                {
                                    // An unmapped TEXCH is logged and leaves the key "". The first
                                    // such row is then stored under the empty key.
                                    CyriTo.Log.Debug(CyriTo.Module.OfficeData, "***服务端***\r\n债券回调表格中的市场类型不存在：" + texh);
                                }
                            }
                            else if (dt.Columns.Contains("SNAME"))
                            {
                                secuCode = dr["SecuCode"].ToString() + dr["SNAME"].ToString();

                            }
                            else
                            {
                                secuCode = dr["SECURITYCODE"].ToString();
                            }
                            if (!dic.ContainsKey(secuCode))
                            {
                                dic.Add(secuCode, dr);
                            }
                        }
                    }
                }

                foreach (FunctionRequest item in kv.Value)
                {
                    // The lock check comes before error and value handling. A user for whom
                    // Authentication.IsDebtMember is false gets "锁" for any request whose
                    // IndicatorCode contains a listed fragment, even when the query failed.
                    FunctionRequest request = item;

                    //验证权限
                    if (!Authentication.IsDebtMember && ContainsConstrainedBondIndex(request.IndicatorCode))
                    {
                        request.RequestValue = "锁";
                    }
                    else
                    {
                        if (isError)
                        {
                            request.RequestValue = errorMsg;
                        }
                        else if (exsits)
                        {
                            // The request's code is normalized the same way as the row keys, so
                            // "ABC.X" looks up "ABC" unless the bond-basic flag is set.
                            string code = request.Parameters[0].ToString();
                            if (!isRequestBondBasicIndex)
                            {
                                int index = code.IndexOf(".");
                                code = index > 0 ? code.Remove(index) : code;
                            }
                            DataRow dr = null;
                            if (dic.TryGetValue(code, out dr))
                            {
                                // Empty cells get the placeholder typed by the value column's
                                // type, as in the other batch paths.
                                if (string.IsNullOrEmpty(dr[valueField].ToString()))
                                {
                                    Type tp = dt.Columns[valueField].DataType;
                                    object objtype = null;
                                    if (tp == typeof(string))
                                    {
                                        objtype = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                                    }
                                    else if (tp == typeof(DateTime))
                                    {
                                        objtype = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                                    }
                                    else
                                    {
                                        objtype = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                                    }
                                    request.RequestValue = objtype;
                                }
                                else
                                {
                                    // Date columns are returned as yyyy-MM-dd text. A Unit of 0 or
                                    // 1 returns the value as is. Any other Unit divides the
                                    // decimal-parsed value, and text that does not parse gives 0.
                                    object obj = dr[valueField];
                                    if (dt.Columns[valueField].DataType == typeof(DateTime))
                                    {
                                        DateTime datetime;
                                        if (DateTime.TryParse(obj.ToString(), out datetime)) obj = datetime.ToString("yyyy-MM-dd");
                                    }
                                    //取单位的处理
                                    if (request.Unit == 1 || request.Unit == 0)
                                    {
                                        request.RequestValue = obj;
                                    }
                                    else
                                    {
                                        if (obj != null)
                                        {
                                            decimal rtObj = 0;
                                            decimal.TryParse(obj.ToString(), out rtObj);
                                            rtObj = rtObj / request.Unit;
                                            request.RequestValue = rtObj;
                                        }
                                    }
                                }

                            }
                            else
                            {
                                request.RequestValue = "--";
                            }
                        }
                        else
                        {
                            request.RequestValue = "--";
                        }
                    }
                }
            }

            //统计类的请求
            foreach (KeyValuePair<string, List<FunctionRequest>> kv in statisticRequests)
            {

                // Statistics path. One DataTransmission per group, built from the first request,
                // with the result table named by a new GUID and MaxResult raised to int.MaxValue
                // so rows are not capped by a smaller limit.
                bool isRequestBondBasicIndex = false;
                bool isIndustryClassIndex = false;
                EnumIndicatorCategory indexCategory = default(EnumIndicatorCategory);
                string dataSourceName = Guid.NewGuid().ToString();
                string valueField = string.Empty;
                DataTransmission dt = new DataTransmission();
                dt.Filters = new List<Expression>();
                dt.MaxResult = int.MaxValue;
                dt.DataTableName = dataSourceName;
                isIndustryClassIndex = false;

                foreach (FunctionRequest item in kv.Value)
                {
                    FunctionRequest request = item;
                    // Only the first request configures the data source, fields, statistic name
                    // and filters. The other requests in the group are only resolved against the
                    // result.
                    if (!isIndustryClassIndex)
                    {
                        dt.DataSource = request.Indicator.DataSourceEngName;
                        indexCategory = GetIndexType(request);

                        List<string> fieldList = new List<string>();

                        // Bonds fetch BONDCODE and TEXCH so rows can be keyed by code plus market
                        // suffix. Other categories fetch SECURITYCODE. The value field is always
                        // appended last.
                        if (indexCategory == EnumIndicatorCategory.BOND)
                        {
                            fieldList.Add("BONDCODE");
                            fieldList.Add("TEXCH");
                            isRequestBondBasicIndex = true;
                        }
                        else
                        {
                            fieldList.Add("SECURITYCODE");
                            isRequestBondBasicIndex = false;
                        }

                        valueField = request.Indicator.FieldName;
                        fieldList.Add(request.Indicator.FieldName);

                        // StatisticsEngName is set only when the indicator has a statistic name.
                        // In this path that is always the case, because the grouping above sends
                        // requests without one to the data-source path.
                        if (request.Indicator.StaticName != null && request.Indicator.StaticName.Length > 0)
                        {
                            dt.StatisticsEngName = request.Indicator.StaticName;
                        }

                        // Parameters are converted only when the indicator carries parameter
                        // metadata. Otherwise no filters are added and only the fields limit the
                        // query.
                        if (request.Indicator.ParaMeters != null && request.Indicator.ParaMeters.Length > 0)
                        {
                            foreach (ObjectParamter item1 in request.ParameterObjs)
                            {
                                // These type codes are treated as dates. Shorthand codes are first
                                // mapped to names: N→GetLatestDay, P→GetLastTradingDate,
                                // S→GetListingFirstDate, YS, MS, EP and the E* period codes to the
                                // matching GetXxx names.
                                if (item1.Type.Equals("310") || item1.Type.Equals("121") || item1.Type.Equals("101") || item1.Type.Equals("100") || item1.Type.Equals("119") || item1.Type.Equals("267") || item1.Type.Equals("102") || item1.Type.Equals("264"))
                                {
                                    if (item1.DefaultValue.ToString() == "N")
                                    {
                                        item1.DefaultValue = "GetLatestDay";
                                    }
                                    else if (item1.DefaultValue.ToString() == "P")
                                    {
                                        item1.DefaultValue = "GetLastTradingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "S")
                                    {
                                        item1.DefaultValue = "GetListingFirstDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "YS")
                                    {
                                        item1.DefaultValue = "GetThisYearFirstDay";
                                    }
                                    else if (item1.DefaultValue.ToString() == "MS")
                                    {
                                        item1.DefaultValue = "GetThisMonthFirstDay";
                                    }
                                    else if (item1.DefaultValue.ToString() == "EP")
                                    {
                                        item1.DefaultValue = "GetTradingDateBeforeClosingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "E1W")
                                    {
                                        item1.DefaultValue = "GetOneWeekDateBeforeClosingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "E2W")
                                    {
                                        item1.DefaultValue = "GetTwoWeekDateBeforeClosingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "E52W")
                                    {
                                        item1.DefaultValue = "Get52WeekDateBeforeClosingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "E1M")
                                    {
                                        item1.DefaultValue = "GetOneMonthDateBeforeClosingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "E3M")
                                    {
                                        item1.DefaultValue = "GetThreeMonthDateBeforeClosingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "E6M")
                                    {
                                        item1.DefaultValue = "GetSixMonthDateBeforeClosingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "E1Y")
                                    {
                                        item1.DefaultValue = "GetOneYearDateBeforeClosingDate";
                                    }
                                    else if (item1.DefaultValue.ToString() == "E3Y")
                                    {
                                        item1.DefaultValue = "GetThreeYearDateBeforeClosingDate";
                                    }

                                    // After the mapping, an empty value means today and a
                                    // parseable date is reformatted to yyyy-MM-dd.
                                    if (item1.DefaultValue == null || item1.DefaultValue.ToString() == "")
                                    {
                                        item1.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        DateTime dateTime;
                                        if (DateTime.TryParse(item1.DefaultValue.ToString(), out dateTime))
                                        {
                                            item1.DefaultValue = dateTime.ToString("yyyy-MM-dd");
                                        }
                                        else
                                        {
                                            // A mapped name such as GetLatestDay does not parse as
                                            // a date. Its text after the last "." (the whole text
                                            // when there is no dot) is joined to TimeParameter's
                                            // full type name, and the result of
                                            // GetToolsMethodValue for that string replaces the
                                            // value.
                                            string tempStr = item1.DefaultValue.ToString();
                                            item1.DefaultValue = tempStr.Substring(tempStr.LastIndexOf(".") + 1);
                                            string ss = string.Format("{0}.{1}", typeof(TimeParameter).FullName, item1.DefaultValue);
                                            item1.DefaultValue = LordeRex.GetMethodInfo.GetToolsMethodValue(ss);
                                            if (DateTime.TryParse(item1.DefaultValue.ToString(), out dateTime))
                                            {
                                                item1.DefaultValue = dateTime.ToString("yyyy-MM-dd");
                                            }
                                            else
                                            {
                                                // If that result does not parse as a date, the value
                                                // reverts to the text before the suffix step, for
                                                // example "GetLatestDay" again.
                                                item1.DefaultValue = tempStr;
                                            }
                                        }
                                    }

                                }
                            }
                            //提取参数 存储过程用

                            request.Indicator.ParaMeters = JSONHelper.SerializeObject(request.ParameterObjs);
                            // The converted parameters are serialized back into
                            // Indicator.ParaMeters, overwriting the metadata JSON on the shared
                            // Indicator. IndexDataService then turns that JSON into filter
                            // expressions for the indicator's category.
                            List<Expression> list = IndexDataService.GetExpress(request.Indicator.ParaMeters, indexCategory);
                            if (list != null && list.Count > 0)
                            {
                                dt.Filters.AddRange(list);
                            }
                        }
                        // Fields are assigned only inside this first-request branch, so the
                        // transmission carries exactly the columns chosen above.
                        dt.DataTableName = dataSourceName;
                        dt.Fields = fieldList.ToArray();

                        isIndustryClassIndex = true;
                    }
                }

                bool isError = false;
                string errorMsg = string.Empty;
                ResultData dtrt = null;
                try
                {
                    // A thrown exception is logged with the transmission's ToString and marks
                    // every request in the group with "Error".
                    dtrt = app.DataQuery.QueryStatics(dt);
                }
                catch (Exception exc)
                {
                    LogHelper.Error(string.Format("GetIndicatorValueByIndex方法，走统计的指标请求出现异常，请求的字符串为：{0 }详细信息： ", dt.ToString()), exc);
                    isError = true;
                    errorMsg = "Error";
                }

                bool exsits = false;

                Dictionary<string, DataRow> dic = new Dictionary<string, DataRow>();
                DataTable dt2 = null;
                // Rows are used only when the service reports ResultCode.OK. Any other code leaves
                // exsits false, so requests get "--" rather than "Error".
                if (dtrt != null &&
                    dtrt.ErrCode == ResultCode.OK)
                {
                    dt2 = dtrt.Data.Tables[dataSourceName];
                    exsits = dt2 != null && dt2.Columns.Contains(valueField) && dt2.Rows.Count > 0 && dt2.Columns.Count > 0;
                    if (exsits)
                    {
                        if (indexCategory == EnumIndicatorCategory.BOND)
                        {
                            //对于银行间市场的债券，无法取得字段TEXCH
                            ClientCommonDataService ser = ClientCallBack.GetInstance().CommonDataService;
                            Dictionary<string, string> exchDB = ser.QueryMarketRelation();
                            isRequestBondBasicIndex = true;//债券获得包含市场类型的SecuCode
                            foreach (DataRow dr in dt2.Rows)
                            {
                                // The bond key is BONDCODE plus the suffix mapped from TEXCH. When
                                // TEXCH has no mapping, BONDCODE is cut at its first ".", so
                                // "B1.Z" becomes "B1". The first row per key is kept.
                                string secuCode = dr["BONDCODE"].ToString();
                                string texh = dr["TEXCH"].ToString();
                                if (dt2.Columns.Contains("TEXCH"))
                                {
                                    if (exchDB.ContainsKey(texh))
                                    {
                                        secuCode = secuCode + exchDB[texh];
                                    }
                                    else
                                    {
                                        int index = secuCode.IndexOf(".");
                                        secuCode = index > 0 ? secuCode.Remove(index) : secuCode;
                                    }


                                }
                                if (!dic.ContainsKey(secuCode))
                                {
                                    dic.Add(secuCode, dr);
                                }


                            }
                        }
                        else
                        {
                            // The isRequestBondBasicIndex flag was cleared for non-bond
                            // categories, so SECURITYCODE is always cut at the first "." here.
                            foreach (DataRow dr in dt2.Rows)
                            {
                                string secuCode = dr["SECURITYCODE"].ToString();
                                if (!isRequestBondBasicIndex)
                                {
                                    int index = secuCode.IndexOf(".");
                                    secuCode = index > 0 ? secuCode.Remove(index) : secuCode;
                                }
                                if (!dic.ContainsKey(secuCode))
                                {
                                    dic.Add(secuCode, dr);
                                }
                            }
                        }
                    }
                }

                // Requests are resolved as in the data-source path: error first, then the typed
                // placeholder for empty cells, date formatting, division by Unit, and "--" for
                // missing rows.
                foreach (FunctionRequest item in kv.Value)
                {
                    FunctionRequest request = item;
                    if (isError)
                    {
                        request.RequestValue = errorMsg;
                    }
                    else if (exsits)
                    {
                        // The bond flag was forced on for bonds above, so bond codes are matched
                        // whole against the code-plus-suffix keys.
                        string code = request.Parameters[0].ToString();
                        if (!isRequestBondBasicIndex)
                        {
                            int index = code.IndexOf(".");
                            code = index > 0 ? code.Remove(index) : code;
                        }
                        DataRow dr = null;
                        if (dic.TryGetValue(code, out dr))
                        {
                            if (string.IsNullOrEmpty(dr[valueField].ToString()))
                            {
                                Type tp = dt2.Columns[valueField].DataType;
                                object objtype = null;
                                if (tp == typeof(string))
                                {
                                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                                }
                                else if (tp == typeof(DateTime))
                                {
                                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                                }
                                else
                                {
                                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                                }
                                request.RequestValue = objtype;
                            }
                            else
                            {
                                object obj = dr[valueField];
                                if (dt2.Columns[valueField].DataType == typeof(DateTime))
                                {
                                    DateTime datetime;
                                    if (DateTime.TryParse(obj.ToString(), out datetime)) obj = datetime.ToString("yyyy-MM-dd");
                                }
                                //取单位的处理
                                if (request.Unit == 1 || request.Unit == 0)
                                {
                                    request.RequestValue = obj;
                                }
                                else
                                {
                                    if (obj != null)
                                    {
                                        decimal rtObj = 0;
                                        decimal.TryParse(obj.ToString(), out rtObj);
                                        rtObj = rtObj / request.Unit;
                                        request.RequestValue = rtObj;
                                    }
                                }
                            }
                        }
                        else
                        {
                            request.RequestValue = "--";
                        }
                    }
                    else
                    {
                        request.RequestValue = "--";
                    }
                }
            }
        }

        private static EnumIndicatorCategory GetIndexType(FunctionRequest rq)
        {
            // Maps the category prefix to the enum. An unrecognized prefix returns
            // default(EnumIndicatorCategory), the enum's zero value.
            string type = GetRequestTypeFromIndicatorCode(rq);
            EnumIndicatorCategory indexType = default(EnumIndicatorCategory);
            switch (type)
            {
                case "Stock":
                    indexType = EnumIndicatorCategory.STOCK;
                    break;
                case "Fund":
                    indexType = EnumIndicatorCategory.FUND;
                    break;
                case "Bond":
                    indexType = EnumIndicatorCategory.BOND;
                    break;
                case "Future":
                    indexType = EnumIndicatorCategory.FUTURE;
                    break;
                default:
                    break;
            }
            return indexType;
        }

        private static string GetRequestTypeFromIndicatorCode(FunctionRequest rq)
        {
            string s = string.Empty;
            // Only the first three characters matter: "101" Stock, "102" Fund, "103" Bond, "104"
            // Future, and "" for anything else. A null CategoryCode throws.
            // GetIndicatorValueByIndex compares the result in upper case, so "Bond" matches
            // "BOND".
            if (rq.Indicator.CategoryCode.StartsWith("101"))
            {
                s = "Stock";
            }
            else if (rq.Indicator.CategoryCode.StartsWith("102"))
            {
                s = "Fund";
            }
            else if (rq.Indicator.CategoryCode.StartsWith("103"))
            {
                s = "Bond";
            }
            else if (rq.Indicator.CategoryCode.StartsWith("104"))
            {
                s = "Future";
            }
            return s;
        }



        /// <summary>
        /// 获取指标数据
        /// </summary>
        /// <param name="code">证券代码</param>
        /// <param name="dqList">数据表达式</param>
        /// <param name="datasource">数据源名称</param>
        /// <param name="fieldName">指标英文缩写</param>
        /// <returns></returns>
        public static object GetIndicatorValue(string code, IList<ObjectParamter> dqList
            , string datasource, string fieldName)
        {
            // Starts the fetched-column list with fieldName. Parameters can add their own columns
            // without duplicates.
            List<string> list = new List<string>();
            if (!list.Contains(fieldName)) list.Add(fieldName);
            //构建表达式树
            List<Expression> exprs = new List<Expression>();
            string defaultField = fieldName;
            // DefaultValues are converted in place to DateTime or long, as in the batch path,
            // before ToExpression turns them into filters.
            foreach (ObjectParamter para in dqList)
            {
                // 时间类型转换
                if (Consts.ParamDateTimeTypeCode.Contains(para.Type))
                {
                    DateTime date;
                    if (DateTime.TryParse(para.DefaultValue.ToString(), out date))
                        para.DefaultValue = date;
                }
                else if (Consts.ParamLongTypeCode.Contains(para.Type))
                {
                    long lt;
                    if (long.TryParse(para.DefaultValue.ToString(), out lt))
                        para.DefaultValue = lt;
                }
                // The company parameter is both filtered on and fetched. Other named parameters
                // are only filtered on.
                if (para.Name == ParameterEnumerate.DataSourceParamCategoryExtension.INFOCOMPANY6577.ToString())
                {
                    if (!list.Contains(para.Name)) list.Add(para.Name);
                    exprs.Add(para.ToExpression());
                }
                else
                {
                    if (!string.IsNullOrEmpty(para.Name))
                    {
                        exprs.Add(para.ToExpression());
                    }
                    else
                    {
                        // A nameless parameter names the column whose value is returned. Its value
                        // is also added to the fetched fields so the column exists in the result.
                        defaultField = para.DefaultValue.ToString();
                        if (!list.Contains(para.DefaultValue.ToString())) list.Add(para.DefaultValue.ToString());
                    }


                }
            }

            DataTransmission dt2 = new DataTransmission();
            dt2.DataSource = datasource;
            dt2.Fields = list.ToArray();
            dt2.Selector = exprs;
            List<DataTransmission> dtList = new List<DataTransmission>();
            dtList.Add(dt2);

            // No table or no row returns null.
            DataSet ds = app.DataQuery.Query(dtList);
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return null;
            DataTable dt = ds.Tables[0];
            DataRow[] drs = dt.Select();
            if (drs.Length < 1)
            {
                Type tp = dt.Columns[fieldName].DataType;
                object objtype = null;
                if (tp == typeof(string))
                {
                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<string>();
                }
                else if (tp == typeof(DateTime))
                {
                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<DateTime>();
                }
                else
                {
                    objtype = OfficeSettingsOperator.FixExcelEmptyValue<double>();
                }
                return objtype;
            }
            // Reads the first row's value column, which is fieldName unless a nameless parameter
            // replaced it.
            return drs[0][defaultField];
        }


        /// <summary>
        /// 获取指标数据
        /// </summary>
        /// <param name="dqList">数据表达式</param>
        /// <param name="datasource">数据源名称</param>
        /// <param name="fieldName">指标英文缩写</param>
        /// <returns></returns>
        public static object GetIndicatorValue(IList<ObjectParamter> dqList
            , string datasource, string fieldName)
        {
            // Each parameter becomes one filter through its own ToExpression. Only fieldName is
            // fetched, and the first cell of the first row is returned, or null when nothing comes
            // back.
            DataTransmission dt = new DataTransmission();
            dt.DataSource = datasource;
            dt.Fields = new string[] { fieldName };
            foreach (ObjectParamter para in dqList)
            {
                dt.Filters.Add(para.ToExpression());
            }
            List<DataTransmission> dtList = new List<DataTransmission>();
            dtList.Add(dt);
            DataSet ds = app.DataQuery.Query(dtList);
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return null;
            return ds.Tables[0].Rows[0][0];
        }

        /// <summary>
        /// 获取指标数据
        /// </summary>
        /// <param name="dqList">数据表达式</param>
        /// <param name="datasource">数据源名称</param>
        /// <param name="fieldName">指标英文缩写</param>
        /// <returns></returns>
        public static object GetIndicatorValue(IList<DQParameter> dqList
            , string datasource, string fieldName)
        {
            // Same as the ObjectParamter overload, but filters are built by BuildExpression. A
            // null entry in dqList adds a null filter.
            DataTransmission dt = new DataTransmission();
            dt.DataSource = datasource;
            dt.Fields = new string[] { fieldName };
            foreach (DQParameter para in dqList)
            {
                dt.Filters.Add(BuildExpression(para));
            }
            List<DataTransmission> dtList = new List<DataTransmission>();
            dtList.Add(dt);
            DataSet ds = app.DataQuery.Query(dtList);
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return null;
            return ds.Tables[0].Rows[0][0];
        }


        /// <summary>
        /// Translates a DQParameter's operator into one Expression on FieldName. A null parameter
        /// returns null.
        /// </summary>
        private static Expression BuildExpression(DQParameter param)
        {
            if (param == null)
            {
                return null;
            }
            // A missing operator is replaced with EqualTo on the parameter object itself, so the
            // caller's parameter is changed.
            if (param.DQOperator == null)
            {
                param.DQOperator = DQOperator.Get(GalraNix.Enumerate.ParameterEnumerate.Operator.EqualTo);
            }
            Expression exp = null;
            if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.EqualTo))
            {
                exp = Expression.Eq(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.NotEqualTo))
            {
                exp = Expression.NotEq(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.LessThan))
            {
                exp = Expression.Lt(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.GreaterThan))
            {
                exp = Expression.Gt(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.LessThanOrEqualTo))
            {
                exp = Expression.Le(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.GreaterThanOrEqualTo))
            {
                exp = Expression.Ge(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.Like))
            {
                exp = Expression.Like(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.StartsWith))
            {
                // StartsWith and EndsWith are expressed as Like with a wildcard: value "AB" gives
                // "AB%" for StartsWith and "%AB" for EndsWith.
                exp = Expression.Like(param.FieldName, param.Value + "%");
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.EndsWith))
            {
                exp = Expression.Like(param.FieldName, "%" + param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.In))
            {
                // In expects Value to be an object[]. A null Value gives a null expression.
                // Another type reaches Expression.In as null through the "as" cast.
                exp = param.Value != null ? Expression.In(param.FieldName, param.Value as Object[]) : null;
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.Between))
            {
                // Between reads the lower bound from index 0 and the upper from index 1 of an
                // object[] Value. Any other type throws InvalidCastException, and a null Value
                // gives a null expression.
                exp = param.Value != null ? Expression.Between(param.FieldName, ((Object[])param.Value)[0], ((Object[])param.Value)[1]) : null;
            }
            else
            {
                // Operators not listed fall back to equality.
                exp = Expression.Eq(param.FieldName, param.Value);
            }
            return exp;
        }

        /// <summary>
        /// 根据指标缩写获取指标信息
        /// </summary>
        /// <param name="abbr">指标缩写</param>
        /// <returns></returns>
        public static DataRow Get(string abbr)
        {
            // Searches the cached indicator table for the first row whose ENGABBR equals abbr,
            // ignoring case. Returns null when none matches.
            DataTable dt = GetAllIndicators(null);
            DataTable dtClone = dt.Clone();
            dtClone = FilterDataTable(dt,abbr);
            return dtClone.Rows.Count > 0 ? dtClone.Rows[0] : null;
        }

        private static DataTable FilterDataTable(DataTable dt, string abbr)
        {
            // Clone copies only the schema. ImportRow then copies each matching row with its
            // values and state, in the source order.
            DataTable dtClone = dt.Clone();
            dtClone.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                if (string.Compare(dr["ENGABBR"].ToString(), abbr, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    dtClone.ImportRow(dr);
                }
            }
            return dtClone;
        }

        /// <summary>
        /// 当前指标体系是否包含指标
        /// </summary>
        /// <param name="categoryCode">类别编码</param>
        /// <returns></returns>
        public static bool HasIndicators(string categoryCode)
        {
            // True only when the cache yields a table with at least one row.
            DataTable dtInds = GetAllIndicators(categoryCode);
            return dtInds == null ? false : (dtInds.Rows.Count > 0 );
        }

        /// <summary>
        /// 获取所有指标信息
        /// </summary>
        /// <param name="categoryCode"></param>
        /// <returns></returns>
        public static DataTable GetAllIndicators(string categoryCode)
        {
            // Reads the indicator table from DomainCache under a fixed key. No query is made here,
            // so the result is whatever the cache holds.
            DataTable dtInds =DomainCache.GetData<DataTable>("85E5124F-6230-4D61-BCEE-C8243C108BA4");
            return dtInds;
        }


        /// <summary>
        /// 获取指标数据
        /// </summary>
        /// <param name="abbrs">指标缩写</param>
        /// <param name="securities">证券代码</param>
        /// <param name="reportDate">报告期</param>
        /// <returns></returns>
        public static IList<IndDataEntity> GetValue(string[] abbrs, string[] securities
         , DateTime reportDate)
        {
            // Passes empty row and source lists, with reportDate and securities, to
            // BuildIndDataList and returns its result.
            List<DataRow> list = new List<DataRow>();
            List<string[]> sources = new List<string[]>();
            return BuildIndDataList(list, sources, reportDate, securities);
        }

        /// <summary>
        /// 判断数据源是否存在
        /// </summary>
        /// <param name="dataSourceCode">数据源编码</param>
        /// <param name="datasources">数据源编码列表</param>
        /// <returns></returns>
        private static bool ExistsDataSource(string dataSourceCode, List<string[]> datasources)
        {
            // Compares dataSourceCode with the first element of each array, ignoring case. Each
            // array must have at least one element.
            foreach (string[] item in datasources)
            {
                if (string.Compare(dataSourceCode, item[0],true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 创建具体指标结构对象
        /// </summary>
        /// <param name="inds">指标</param>
        /// <param name="datasources">数据源列表</param>
        /// <returns></returns>
        private static IList<IndDataEntity> BuildIndDataList(IEnumerable<DataRow> inds, IEnumerable<string[]> datasources
            , DateTime reportDate, IEnumerable<string> securities)
        {
            return null;
        }

        /// <summary>
        /// 获取指标树形菜单DataSet集合
        /// </summary>
        /// <returns></returns>
        public static DataSet GetIndicatorTreeListDataSet()
        {

            // Two requests in one call: all categories from OFF_FUNCCATEGORY and the usable
            // details (ISUSABLE = 1) from OFF_FUNCDETAIL, both ordered by ORDERNUM. The categories
            // request is first in the list.
            DataTransmission dt1 = new DataTransmission();
            dt1.DataSource = "OFF_FUNCCATEGORY";
            dt1.Orders.Add(new Order("ORDERNUM", true));

            DataTransmission dt2 = new DataTransmission();
            dt2.DataSource = "OFF_FUNCDETAIL";
            dt2.Orders.Add(new Order("ORDERNUM", true));
            dt2.Filters = new List<Expression> { Expression.Eq("ISUSABLE", 1)};
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(dt1);
            list.Add(dt2);
            return app.DataQuery.Query(list);
        }

        /// <summary>
        /// 获取指标树形菜单DataSet集合Test
        /// </summary>
        /// <returns></returns>
        public DataSet GetIndicatorTreeListDataSetTest()
        {

            // Instance version that sends the same two requests as GetIndicatorTreeListDataSet.
            DataTransmission dt1 = new DataTransmission();
            dt1.DataSource = "OFF_FUNCCATEGORY";
            dt1.Orders.Add(new Order("ORDERNUM", true));

            DataTransmission dt2 = new DataTransmission();
            dt2.DataSource = "OFF_FUNCDETAIL";
            dt2.Orders.Add(new Order("ORDERNUM", true));
            dt2.Filters = new List<Expression> { Expression.Eq("ISUSABLE", 1) };
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(dt1);
            list.Add(dt2);
            return app.DataQuery.Query(list);
        }

        /// <summary>
        /// 获取交易日
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日</param>
        /// <param name="dateSort">正排 or 倒排?|true->正排，false->倒排|</param>
        /// <returns></returns>
        public static DataTable GetTradingDayByTag(DateTime startDate, DateTime endDate, bool dateSort)
        {

            // Reads trading days for exchange code "CNSESH" between startDate and endDate
            // inclusive, through Ge and Le. Only DAT_TDATE is fetched, and the first table is
            // returned.
            DataTransmission dt = new DataTransmission();
            dt.DataSource = "MOD_TRADEDATE";
            dt.Fields = new string[] { "DAT_TDATE" };

            List<Expression> exprs = new List<Expression>();
            exprs.Add(Expression.Eq("TEXCH", "CNSESH"));
            exprs.Add(Expression.Ge("DAT_TDATE", startDate));
            exprs.Add(Expression.Le("DAT_TDATE", endDate));

            dt.Selector = exprs;
            // The sort direction comes from dateSort. Per the summary above, true sorts ascending
            // and false descending.
            dt.Orders.Add(new Order("DAT_TDATE", dateSort));

            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(dt);
            return app.DataQuery.Query(list).Tables[0];
        }

        #region 通用方法

        /// <summary>
        /// 构建sql参数
        /// </summary>
        /// <param name="reportdate">报告期</param>
        /// <param name="reporttype">报表类型</param>
        /// <param name="parameterObjs">参数列表</param>
        /// <returns></returns>
        private static IList<DQParameter> BuildDicSqlParameters(string reportdate, string reporttype, IEnumerable<BrisaTia.Entity.IndexManager.ParameterObj> parameterObjs)
        {
            // A null parameter list returns null. Otherwise the first parameter of type "100"
            // receives reportdate and the first of type "105" receives reporttype. A type with no
            // parameter is simply left out, so the list can be empty.
            if (parameterObjs != null)
            {
                IList<DQParameter> dqList = new List<DQParameter>();
                string name = GetParameterNameByType(parameterObjs, "100");
                if (!string.IsNullOrEmpty(name))
                {
                    dqList.Add(new DQParameter(name, reportdate));
                }
                name = GetParameterNameByType(parameterObjs, "105");
                if (!string.IsNullOrEmpty(name))
                {
                    dqList.Add(new DQParameter(name, reporttype));
                }
                return dqList;
            }
            return null;
        }

        /// <summary>
        /// Type is compared ignoring case, and the first matching parameter's Name is returned. No
        /// match or a null list gives null.
        /// </summary>
        private static string GetParameterNameByType(IEnumerable<BrisaTia.Entity.IndexManager.ParameterObj> parameterObjs, string type)
        {
            if (parameterObjs != null)
            {
                foreach (BrisaTia.Entity.IndexManager.ParameterObj obj in parameterObjs)
                {
                    if (string.Compare(type, obj.Type, true) == 0)
                    {
                        return obj.Name;
                    }
                }
            }
            return null;
        }
        #endregion

        #region 统计类函数定制请求
        /// <summary> 
        /// <para>获取区间内的PE，PB Bands类数据</para>
        /// </summary>
        /// <param name="secuCode">股票代码</param>
        /// <param name="startDate">区间开始日期</param>
        /// <param name="endDate">区间截止日期</param>
        /// <returns>DataTable</returns>
        public static DataSet GetPE_PB_Bands_Data(string[] secuCode, DateTime startDate, DateTime endDate)
        {
            // One statistics request per security code. Each result table is named after its code,
            // filtered to STARTDATE ≥ start and ENDDATE ≤ end as yyyy-MM-dd strings, and ordered
            // by TDAY. An empty array sends an empty list.
            List<DataTransmission> list = new List<DataTransmission>();
            string dataSource = "PE-DANDS-DAILY";
            for (int i = 0; i < secuCode.Length; i++)
            {
                DataTransmission dtr = new DataTransmission();
                dtr.DataSource = dataSource;
                dtr.DataTableName = secuCode[i];
                dtr.StatisticsEngName = "PE_DANDS_DAILY_EX";
                List<Expression> exprresult = new List<Expression>();
                exprresult.Add(Expression.Ge("STARTDATE", startDate.ToString("yyyy-MM-dd")));
                exprresult.Add(Expression.Le("ENDDATE", endDate.ToString("yyyy-MM-dd")));
                exprresult.Add(Expression.Eq("SECURITYCODE", secuCode[i]));
                dtr.Filters = exprresult;
                dtr.Orders = new List<Order>();
                dtr.Orders.Add(new Order("TDAY", true));
                list.Add(dtr);
            }
            // All codes go out in one QueryStatics call, and only its Data DataSet is returned.
            return app.DataQuery.QueryStatics(list).Data;
        }

        #endregion

        #region 获取用户特殊取数股票代码信息表

        /// <param name="sourceName">数据源名称</param>
        public static DataTable GetSecuCodeInfo(string sourceName)
        {
            // Any exception from building or running the query is logged, and the method returns
            // null.
            try
            {
                DataTransmission dtr = new DataTransmission();
                dtr.DataSource = sourceName;
                dtr.DataTableName = "DT_SecuInfo";
                List<DataTransmission> list = new List<DataTransmission>();
                list.Add(dtr);
                // Uses a newly created DataQuery instead of the shared app.DataQuery. The first
                // returned table is the one named "DT_SecuInfo" in the request.
                DataQuery dataService = new DataQuery();
                DataTable dt = dataService.Query(list).Tables[0];
                return dt;
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Working record used only by GetIndicatorValue(List) for one request before the requests
        /// are merged per source. It holds the source name, the columns to fetch and the named
        /// parameters that become IN filters.
        /// </summary>
        class DataTransmisionPrepare
        {
            string dataSourceName;

            public string DataSourceName
            {
                get { return dataSourceName; }
                set { dataSourceName = value; }
            }
            /// <summary>
            /// The columns to fetch for one request. The caller keeps the list free of duplicates.
            /// </summary>
            List<string> fields;

            public List<string> Fields
            {
                get { return fields; }
                set { fields = value; }
            }
            /// <summary>
            /// Holds only named parameters. Nameless ones become fields instead, so each Name here
            /// is usable as a dictionary key.
            /// </summary>
            List<ObjectParamter> fileters;

            public List<ObjectParamter> Fileters
            {
                get { return fileters; }
                set { fileters = value; }
            }
        }
    }
}
