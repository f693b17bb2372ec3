/*
 * Builds one data request from the query string of a URL, sends it through the app's data query
 * service and returns the table that comes back. Query cuts the query out with GetQuery, decodes
 * it with ParseQuery, reads the paging keys, and turns each key shaped like relation$column or
 * relation$column$type into a condition or a sort order. GetConfigXmlFromTemplateId sends a fixed
 * request for one template row by ID. Both methods use the shared static app service and catch,
 * log and swallow any exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.Specialized;
using System.Web;
using LanraVel;
using CyriTo;
using GalraNix.Helper;

namespace BrisaTia.Utils
{
    public class UrlQueryUtils
    {
        /// <summary>
        /// Looked up once, when the class is first used, and shared by both query methods.
        /// </summary>
        static IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// 根据url中的查询参数查询数据
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static DataTable Query(string url)
        {
            var dataTransmissions = new List<DataTransmission>();
            var dataTransmission = new DataTransmission();
            // Starts as an empty table with no columns, which is what the caller gets when any
            // step in the try throws.
            var tempTable = new DataTable();
            string tempId = string.Empty;

            try
            {
                // The collection's indexer gives null for a missing key, so a URL without dataName
                // leaves dataName null.
                var queryDictionary = ParseQuery(GetQuery(url));
                string dataName = queryDictionary["dataName"];

                int limit;
                int page;

                // Paging rule: "pagesize" wins and defaults page to 1; otherwise "top" means the
                // first N rows; with neither, both are -1. The limit and page found here set the
                // request's paging below.
                if (queryDictionary["pagesize"] != null)
                {
                    // A non-numeric pagesize or page makes int.Parse throw, which ends in the
                    // catch with an empty table; pagesize=20&page=3 gives limit 20 and page 3.
                    limit = queryDictionary["pagesize"] == null ? 10 : int.Parse(queryDictionary["pagesize"]);
                    page = queryDictionary["page"] == null ? 1 : int.Parse(queryDictionary["page"]);
                }
                else
                {
                    if (queryDictionary["top"] != null)
                    {
                        // For example top=50 gives limit 50 and page 1, so the request starts at
                        // row 0 and returns at most 50 rows.
                        limit = int.Parse(queryDictionary["top"]);
                        page = 1;
                    }
                    else
                    {
                        limit = -1;
                        page = -1;
                    }
                }

                tempId = queryDictionary["Id"];

                var filters = new List<Expression>();
                var selectors = new List<Expression>();
                var orders = new List<Order>();
                // Keys are visited in the order they first appear in the URL, which sets the order
                // of the sort list; keys with no $ fail the length check and add nothing.
                foreach (string key in queryDictionary.Keys)
                {
                    // A query segment with no = is stored under a null key; mapping it to an empty
                    // string lets it split into one part and be skipped.
                    var strArr = (key ?? string.Empty).Split('$');
                    if (strArr.Length > 1)
                    {
                        // The relation is matched case-insensitively with spaces trimmed, so
                        // EQ$NAME and eq$NAME act alike, while the column keeps its case. Only the
                        // first three $-separated parts are read.
                        var relation = strArr[0].ToLower().Trim();
                        var columnName = strArr[1].Trim();
                        // A key repeated in the URL arrives as one value with its parts joined by
                        // commas, e.g. in$CODE=A&in$CODE=B gives A,B.
                        object value = queryDictionary[key].Trim();
                        var tempDate = DateTime.Now;


                        if (strArr.Length > 2)
                        {
                            // For example eq$AGE$int=30 passes the int 30 instead of the text 30;
                            // a text that is not a number makes the conversion throw and ends the
                            // whole query.
                            value = ConvertDataByKey(value, strArr[2]);
                        }

                        // For most relations the starred form adds to filters and the plain form
                        // to selectors, which go into the request as Filters and Selector; a
                        // relation not listed here adds nothing.
                        switch (relation)
                        {
                            case "order":
                                // Only asc, in any case, passes true; desc or any other text
                                // passes false.
                                orders.Add(new Order(columnName, value.ToString().ToLower() == "asc"));
                                break;
                            case "eq*": //对象类型匹配
                                filters.Add(Expression.Eq(columnName, value));
                                break;
                            case "eq":
                                selectors.Add(Expression.Eq(columnName, value));
                                break;

                            case "ge*": //对象类型匹配
                                filters.Add(Expression.Ge(columnName, value));
                                break;
                            case "ge":
                                selectors.Add(Expression.Ge(columnName, value));
                                break;

                            case "gt*": //对象类型匹配
                                filters.Add(Expression.Gt(columnName, value));
                                break;
                            case "gt":
                                selectors.Add(Expression.Gt(columnName, value));
                                break;

                            case "in*": //对象类型匹配
                                // The text is split on commas into a string array, so
                                // in*$CODE=A,B,C compares against the three strings A, B and C.
                                object[] valueSetObj = null;
                                if (value != null)
                                    valueSetObj = value.ToString().Split(',');
                                filters.Add(Expression.In(columnName, valueSetObj));
                                break;
                            case "in":
                                object[] valueSetObj2 = null;
                                if (value != null)
                                    valueSetObj2 = value.ToString().Split(',');
                                selectors.Add(Expression.In(columnName, valueSetObj2));
                                break;

                            case "lt*": //对象类型匹配
                                filters.Add(Expression.Lt(columnName, value));
                                break;
                            case "lt":
                                selectors.Add(Expression.Lt(columnName, value));
                                break;

                            case "le*": //对象类型匹配
                                filters.Add(Expression.Le(columnName, value));
                                break;
                            case "le":
                                selectors.Add(Expression.Le(columnName, value));
                                break;

                            case "like*":
                                filters.Add(Expression.Like(columnName, value));
                                break;
                            case "like":
                                selectors.Add(Expression.Like(columnName, value));
                                break;

                            case "likeright*":
                                // A % is added after the value, e.g. likeright*$NAME=ab gives the
                                // pattern ab%; the likeleft relations put it before and likeall on
                                // both sides.
                                filters.Add(Expression.Like(columnName, value + "%"));
                                break;

                            case "likeright":
                                selectors.Add(Expression.Like(columnName, value + "%"));
                                break;

                            case "likeleft*":
                                selectors.Add(Expression.Like(columnName, "%" + value));
                                break;

                            case "likeleft":
                                filters.Add(Expression.Like(columnName, "%" + value));
                                break;

                            case "likeall*":
                                filters.Add(Expression.Like(columnName, string.Format("%{0}%", value)));
                                break;

                            case "likeall":
                                selectors.Add(Expression.Like(columnName, string.Format("%{0}%", value)));
                                break;

                            case "noteq*":
                                filters.Add(Expression.NotEq(columnName, value));
                                break;
                            case "noteq":
                                selectors.Add(Expression.NotEq(columnName, value));
                                break;

                            case "eqdate":
                                // Bounds the column to the day of the resolved date: strictly
                                // after 23:59:59 of the day before and strictly before 23:59:59 of
                                // that day. With mindate the one-second step back from
                                // DateTime.MinValue throws, and with maxdate the added day passes
                                // DateTime.MaxValue and throws, each ending the query with an
                                // empty table.
                                tempDate = GetDateTimeByTag(value);
                                selectors.Add(Expression.Gt(columnName, tempDate.Date.AddSeconds(-1)));
                                selectors.Add(Expression.Lt(columnName, tempDate.Date.AddDays(1).AddSeconds(-1)));
                                break;
                            case "eqdate*":
                                tempDate = GetDateTimeByTag(value);
                                // This relation, noteqdate* and gedate* compare against the date
                                // as yyyy-MM-dd text rather than as a DateTime.
                                filters.Add(Expression.Eq(columnName, tempDate.ToString("yyyy-MM-dd")));
                                break;

                            case "eqmaxdate*":
                                tempDate = GetDateTimeByTag(value);
                                // The full DateTime is compared, time of day included: today gives
                                // midnight, while -week keeps the current time.
                                filters.Add(Expression.Eq(columnName, tempDate));
                                break;

                            case "eqmaxdate":
                                tempDate = GetDateTimeByTag(value);
                                selectors.Add(Expression.Eq(columnName, tempDate));
                                break;

                            case "maxexchangedate":
                                tempDate = GetDateTimeByTag(value);
                                selectors.Add(Expression.Eq(columnName, tempDate));
                                break;

                            case "noteqdate*":
                                tempDate = GetDateTimeByTag(value);
                                filters.Add(Expression.NotEq(columnName, tempDate.ToString("yyyy-MM-dd")));
                                break;
                            case "noteqdate":
                                tempDate = GetDateTimeByTag(value);
                                selectors.Add(Expression.NotEq(columnName, tempDate));
                                break;

                            case "gedate*":
                                tempDate = GetDateTimeByTag(value);
                                filters.Add(Expression.Ge(columnName, tempDate.ToString("yyyy-MM-dd")));
                                break;
                            case "gedate":
                                tempDate = GetDateTimeByTag(value);
                                selectors.Add(Expression.Ge(columnName, tempDate));
                                break;

                            case "ledate*":
                                tempDate = GetDateTimeByTag(value);
                                filters.Add(Expression.Le(columnName, tempDate));
                                break;
                            case "ledate":
                                tempDate = GetDateTimeByTag(value);
                                // The date is moved to 23:59:59 of its day, so the whole day
                                // counts as less than or equal; ledate* compares the resolved
                                // value as it is.
                                selectors.Add(Expression.Le(columnName, tempDate.Date.AddDays(1).AddSeconds(-1)));
                                break;

                            case "notempty":
                                // These four relations ignore the value, e.g. notnull$REMARK=
                                // still adds the condition.
                                selectors.Add(Expression.IsNotEmpty(columnName));
                                break;
                            case "empty":
                                selectors.Add(Expression.IsEmpty(columnName));
                                break;

                            case "notnull":
                                selectors.Add(Expression.IsNotNull(columnName));
                                break;

                            case "null":
                                selectors.Add(Expression.IsNull(columnName));
                                break;

                            default:
                                break;
                        }
                    }
                }

                // Page n starts at row (n - 1) * limit (rows count from 0); without pagesize or top
                // at most 2000 rows are returned. Each key of the request points to the same dataName.
                dataTransmission.DataSource = dataName;   
                dataTransmission.Selector = selectors;   
                // For example pagesize=20&page=3 gives FirstResult 40 and MaxResult 20; top=5
                // gives 0 and 5.
                dataTransmission.FirstResult = page > 0 ? (page - 1) * limit : 0; 
                dataTransmission.MaxResult = limit < 0 ? 2000 : limit; 
                dataTransmission.Filters = filters; 
                dataTransmission.Orders = orders; 
                dataTransmission.DataTableName = dataName;
                
                dataTransmissions.Add(dataTransmission);

                var result = app.DataQuery.Query(dataTransmissions);
                tempTable = result.Tables[dataName];
            }
            catch (Exception ex)
            {
                // Parse, conversion and service errors all land here and are only logged, so the
                // caller gets the table with no columns created at the start.
                LogHelper.Error(ex);
            }

            return tempTable;
        }

        /// <summary>
        /// Fetches the template row whose ID equals tempId, asking for the XMLCONFIG and ID fields
        /// only, and returns its XMLCONFIG text; an empty string comes back when no row or more
        /// than one matches, or when the request throws.
        /// </summary>
        public static string GetConfigXmlFromTemplateId(string tempId)
        {
            var dataTransmissions = new List<DataTransmission>();
            var dataTransmission = new DataTransmission();
            var tempTable = new DataTable();
            var tempStr = string.Empty;

            try
            {
                dataTransmission.DataSource = "OFF_TEMPLATEINFORMATION_S";
                var filters = new List<Expression>();
                // tempId is trimmed and parsed as a long, so 42 with spaces around it works; null
                // or non-numeric text throws and is caught below. The ID condition goes in as a
                // selector, like Query's plain relations.
                filters.Add(Expression.Eq("ID", long.Parse(tempId.Trim())));
                dataTransmission.Selector = filters;
                // This request starts at 0, as Query does.
                dataTransmission.FirstResult = 0;
                dataTransmission.MaxResult = 2000;
                dataTransmission.Fields = new string[] { "XMLCONFIG", "ID" };
                dataTransmission.DataTableName = "OFF_TEMPLATEINFORMATION_S"; 
                dataTransmissions.Add(dataTransmission);

                var result = app.DataQuery.Query(dataTransmissions);
                tempTable = result.Tables["OFF_TEMPLATEINFORMATION_S"];
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            // Exactly one row is required; zero rows and duplicates both give an empty string.
            if (tempTable.Rows.Count == 1)
            {
                // A DBNull XMLCONFIG becomes an empty string through ToString.
                return tempTable.Rows[0]["XMLCONFIG"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts a value by a type tag matched case-insensitively: I, INT and INT32 give an
        /// Int32, DOUBLE gives a Double read with the current culture, and any other tag returns
        /// the value unchanged. Text that does not parse makes Convert throw, and Query's catch
        /// handles it.
        /// </summary>
        private static object ConvertDataByKey(object value, string key)
        {
            var result = value;
            switch (key.ToUpper())
            {
                case "I":
                case "INT":
                case "INT32":
                    result = Convert.ToInt32(value);
                    break;
                case "DOUBLE":
                    result = Convert.ToDouble(value);
                    break;
                default:
                    result = value;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Resolves a date tag, compared in lower case: today is midnight today, maxdate and
        /// mindate are DateTime's limits, and -week, -3days, -month and -3month step back from the
        /// current moment, keeping its time of day. Any other text goes through Convert.ToDateTime
        /// with the current culture.
        /// </summary>
        private static DateTime GetDateTimeByTag(object value)
        {
            var str = value.ToString().ToLower();
            var tempdate = DateTime.Now.Date;

            if (str == "today")
            {
                tempdate = DateTime.Now.Date;
            }
            else if (str == "maxdate")
            {
                tempdate = DateTime.MaxValue;
            }
            else if (str == "mindate")
            {
                tempdate = DateTime.MinValue;
            }
            else if (str == "maxexchangedate")
            {
            }
            else if (str == "-week")
            {
                tempdate = DateTime.Now.AddDays(-7);
            }
            else if (str == "-3days")
            {
                tempdate = DateTime.Now.AddDays(-3);
            }
            else if (str == "-month")
            {
                tempdate = DateTime.Now.AddMonths(-1);
            }
            else if (str == "-3month")
            {
                tempdate = DateTime.Now.AddMonths(-3);
            }
            else
            {
                try
                {
                    tempdate = Convert.ToDateTime(str);
                }
                catch (Exception ex)
                {
                    // A failed conversion is logged and not rethrown, so a typo such as
                    // gedate$DT=yesterday quietly means midnight today.
                    LogHelper.Error(ex);
                }
            }
            return tempdate;
        }

        /// <summary>
        /// HttpUtility.ParseQueryString decodes %xx escapes, and + as a space, in both keys and
        /// values before they are read.
        /// </summary>
        static NameValueCollection ParseQuery(string query)
        {
            return HttpUtility.ParseQueryString(query);
        }

        /// <summary>
        /// Returns the text between the first ? and the next # after it, or up to the end when
        /// there is no #; a/b?x=1&amp;y=2#top gives x=1&amp;y=2, and a URL with no ? gives an empty
        /// string. A null url throws, which Query's catch handles.
        /// </summary>
        static string GetQuery(string url)
        {
            string query = null;
            int index = url.IndexOf('?');
            // With no ? the search starts at 0, but that result goes unused because the index < 0
            // branch comes first.
            int index2 = url.IndexOf('#', index + 1);
            if (index < 0)
            {
                query = string.Empty;
            }
            else if (index2 < 0)
            {
                query = url.Substring(index + 1);
            }
            else
            {
                query = url.Substring(index + 1, index2 - (index + 1));
            }

            return query;
        }
    }
}
