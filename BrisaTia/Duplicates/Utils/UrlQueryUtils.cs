/*
 * Turns a URL's query string into one data-query request and returns the resulting DataTable, and
 * also fetches one template's XML configuration by its ID. Query takes the text between '?' and
 * '#' and parses it into name/value pairs. It reads dataName and the paging keys, then treats
 * every key shaped like operator$property or operator$property$type as a condition or sort order.
 * An operator ending in '*' sends its condition to the request's Filters list; the plain form
 * sends it to Selector. Both public methods send a single DataTransmission through the IApp
 * service held in a static field. They log any exception through LogHelper instead of rethrowing
 * it.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using CyriTo;
using System.Data;
using LanraVel;
using System.Collections.Generic;
using GalraNix.Helper;

namespace BrisaTia.Utils
{
    /// <summary>
    /// 为Url提供查询功能
    /// </summary>
    public class UrlQueryUtils
    {
        /// <summary>
        /// On any exception the method logs it and returns the table created at the start, which is
        /// empty. If the query succeeds but no table carries the dataName, the DataTableCollection
        /// indexer yields null, and that is returned.
        /// </summary>
        public static DataTable Query(string url)
        {
            List<DataTransmission> dtList = new List<DataTransmission>();
            DataTransmission dt = new DataTransmission();
            DataTable dtTemp = new DataTable();
            string flag = String.Empty;
            try
            {
                NameValueCollection nameValue = ParseQuery(GetQuery(url));
                string name = nameValue["dataName"];
                // Paging mode depends only on whether pagesize is present. For example,
                // pagesize=20&page=3 gives maxResult 20 and firstResult (3-1)*20+1 = 41, which is
                // sent as FirstResult 40. A missing page counts as 1. Non-numeric text makes
                // int.Parse throw, and the whole query then returns the empty table.
                bool isPage = nameValue["pagesize"] != null;
                int maxResult;
                int page;
                int firstResult;
                if (isPage)
                {
                    maxResult = nameValue["pagesize"] == null ? 10 : int.Parse(nameValue["pagesize"]);
                    page = nameValue["page"] == null ? 1 : int.Parse(nameValue["page"]);
                    firstResult = (page - 1) * maxResult + 1;
                }
                else
                {
                    // Without pagesize, top=N asks for the first N rows. Without either key,
                    // maxResult stays -1, which is turned into the 2000-row limit below.
                    if (nameValue["top"] == null)
                    {
                        maxResult = -1;
                        page = -1;
                    }
                    else
                    {
                        maxResult = int.Parse(nameValue["top"]);
                        page = 1;
                    }

                    firstResult = 1;
                }

                string sortField = nameValue["Id"] ?? "ID"; //排序
                List<Expression> returnExpList = new List<Expression>(); //匹配返回
                List<Expression> expList = new List<Expression>(); //匹配过滤
                List<Order> orderList = new List<Order>(); //排序

                foreach (string key in nameValue.Keys)
                {
                    // Keys without '$' (dataName, pagesize, page, top) split into one part and are
                    // skipped. ParseQueryString stores a part that has no '=' under a null key,
                    // which the ?? turns into an empty string so Split does not fail.
                    string[] p = (key ?? string.Empty).Split('$');
                    if (p.Length > 1)
                    {
                        // The operator is lower-cased and trimmed, while the property keeps its
                        // case. For example, "ge$PRICE$double=1.5" gives operator "ge", property
                        // "PRICE" and the double value 1.5.
                        string para = p[0].ToLower().Trim();
                        string property = p[1].Trim();
                        // When a key is repeated, NameValueCollection joins its values with
                        // commas. So in$X=a&in$X=b arrives as "a,b" and yields two IN values
                        // below.
                        object value = nameValue[key].Trim(); //value类型为Date，如：2008-9-30；或者为today、float
                        DateTime dtime = DateTime.Now;

                        if (p.Length > 2)
                        {
                            // Only the third '$' segment is read; any further segments are
                            // ignored. A failed conversion throws, and the catch below aborts the
                            // whole query.
                            value = ConvertDataByKey(value, p[2]);
                        }

                        switch (para)
                        {
                            case "order":
                                // True is passed only when the value is "asc" in any letter case.
                                // Every other value, including "desc" or an empty string, passes
                                // false.
                                orderList.Add(new Order(property, value.ToString().ToLower() == "asc" ? true : false));
                                break;
                            // The starred form of each operator feeds returnExpList, which becomes
                            // dt.Filters; the plain form feeds expList, which becomes dt.Selector.
                            case "eq*":
                                returnExpList.Add(Expression.Eq(property, value));
                                break;
                            case "eq":
                                expList.Add(Expression.Eq(property, value));
                                break;
                            case "ge*":
                                returnExpList.Add(Expression.Ge(property, value));
                                break;
                            case "ge":
                                expList.Add(Expression.Ge(property, value));
                                break;
                            case "gt*":
                                returnExpList.Add(Expression.Gt(property, value));
                                break;
                            case "gt":
                                expList.Add(Expression.Gt(property, value));
                                break;

                            case "in*":
                                {
                                    string[] inValues = null;
                                    if (value != null)
                                    {
                                        // The value is split on commas, so "A,B,C" becomes three
                                        // string values. When a $int or $double suffix has
                                        // converted the value, it holds a single number and yields
                                        // one element.
                                        inValues = value.ToString().Split(new char[] { ',' });
                                        returnExpList.Add(Expression.In(property, inValues));
                                    }
                                }
                                break;
                            case "in":
                                {
                                    string[] inValues = null;
                                    if (value != null)
                                    {
                                        inValues = value.ToString().Split(',');
                                        expList.Add(Expression.In(property, inValues));
                                    }
                                }
                                break;
                            case "lt*":
                                returnExpList.Add(Expression.Lt(property, value));
                                break;
                            case "lt":
                                expList.Add(Expression.Lt(property, value));
                                break;
                            case "le*":
                                returnExpList.Add(Expression.Le(property, value));
                                break;
                            case "le":
                                expList.Add(Expression.Le(property, value));
                                break;
                            case "like*":
                                returnExpList.Add(Expression.Like(property, value));
                                break;
                            case "like":
                                expList.Add(Expression.Like(property, value));
                                break;
                            case "likeright*":
                                // A % is appended after the value, so "abc" becomes "abc%". The
                                // likeleft cases put the % in front, and the likeall cases wrap
                                // the value in % on both sides.
                                returnExpList.Add(Expression.Like(property, value + "%"));
                                break;
                            case "likeright":
                                expList.Add(Expression.Like(property, value + "%"));
                                break;
                            case "likeleft*":
                                returnExpList.Add(Expression.Like(property, "%" + value));
                                break;
                            case "likeleft":
                                expList.Add(Expression.Like(property, "%" + value));
                                break;
                            case "likeall*":
                                returnExpList.Add(Expression.Like(property, string.Format("%{0}%", value)));
                                break;
                            case "likeall":
                                expList.Add(Expression.Like(property, string.Format("%{0}%", value)));
                                break;
                            case "noteq*":
                                returnExpList.Add(Expression.NotEq(property, value));
                                break;
                            case "noteq":
                                expList.Add(Expression.NotEq(property, value));
                                break;
                            case "eqdate":
                                dtime = GetDateTimeByTag(value);
                                // These two conditions bracket one calendar day. For 2008-9-30
                                // they require the property to be greater than 2008-09-29 23:59:59
                                // and less than 2008-09-30 23:59:59.
                                expList.Add(Expression.Gt(property, dtime.Date.AddSeconds(-1)));
                                expList.Add(Expression.Lt(property, dtime.Date.AddDays(1).AddSeconds(-1)));
                                break;
                            case "eqdate*":
                                dtime = GetDateTimeByTag(value);
                                // The starred date forms eqdate*, noteqdate* and gedate* compare
                                // against a yyyy-MM-dd string. Their plain forms, and eqmaxdate
                                // and ledate*, pass the DateTime itself.
                                returnExpList.Add(Expression.Eq(property, dtime.ToString("yyyy-MM-dd")));
                                break;
                            case "eqmaxdate*":  //eqmaxdate*		
                                dtime = GetDateTimeByTag(value);
                                returnExpList.Add(Expression.Eq(property, dtime));
                                break;
                            case "eqmaxdate":  //eqmaxdate		
                                dtime = GetDateTimeByTag(value);
                                expList.Add(Expression.Eq(property, dtime));
                                break;
                            // This operator is accepted, and no condition is added for it.
                            case "maxexchangedate":
                                break;
                            case "noteqdate*":
                                dtime = GetDateTimeByTag(value);
                                returnExpList.Add(Expression.NotEq(property, dtime.ToString("yyyy-MM-dd")));
                                break;
                            case "noteqdate":
                                dtime = GetDateTimeByTag(value);
                                expList.Add(Expression.NotEq(property, dtime));
                                break;
                            case "gedate*":
                                dtime = GetDateTimeByTag(value);
                                returnExpList.Add(Expression.Ge(property, dtime.ToString("yyyy-MM-dd")));
                                break;
                            case "gedate":
                                dtime = GetDateTimeByTag(value);
                                expList.Add(Expression.Ge(property, dtime));
                                break;
                            case "ledate*":
                                dtime = GetDateTimeByTag(value);
                                returnExpList.Add(Expression.Le(property, dtime));
                                break;
                            case "ledate":
                                dtime = GetDateTimeByTag(value);
                                // The bound is moved to the last second of the given day, so
                                // 2008-9-30 admits values up to 2008-09-30 23:59:59.
                                expList.Add(Expression.Le(property, dtime.Date.AddDays(1).AddSeconds(-1)));
                                break;
                            case "notempty":
                                // The emptiness and null checks use only the property; the
                                // parameter's value is ignored.
                                expList.Add(Expression.IsNotEmpty(property));
                                break;
                            case "empty":
                                expList.Add(Expression.IsEmpty(property));
                                break;
                            case "notnull":
                                expList.Add(Expression.IsNotNull(property));
                                break;
                            case "null":
                                expList.Add(Expression.IsNull(property));
                                break;

                            // Unknown operators are silently ignored.
                            default:
                                break;
                        }
                    }
                }
                dt.DataSource = name;
                dt.Selector = expList;
                // The parsed paging values are sent (firstResult counts from 1, the request from 0);
                // without pagesize or top at most 2000 rows are returned.
                dt.FirstResult = firstResult - 1;
                dt.MaxResult = maxResult < 0 ? 2000 : maxResult;
                dt.Filters = returnExpList;
                dt.Orders = orderList;
                dt.DataTableName = name;
                dtList.Add(dt);
                
                DataSet ds = app.DataQuery.Query(dtList);
                dtTemp = ds.Tables[name];
            }
            catch (System.Exception ex)
            {
                LogHelper.Error(ex);
            }

            return dtTemp;
        }

        /// <summary>
        /// tempId must be integer text after trimming. A null or non-numeric ID throws inside the
        /// try, is logged, and leads to an empty string. The request asks only for the XMLCONFIG
        /// and ID fields.
        /// </summary>
        public static string GetConfigXmlFromTemplateId(string tempId)
        {
            List<DataTransmission> dtList = new List<DataTransmission>();
            DataTransmission dt = new DataTransmission();
            DataTable dtTemp = new DataTable();
            string flag = String.Empty;
            try
            {

                dt.DataSource = "OFF_TEMPLATEINFORMATION_S";
                List<Expression> expList = new List<Expression>();

                expList.Add(Expression.Eq("ID", long.Parse(tempId.Trim())));

                dt.Selector = expList;
                dt.FirstResult = 0;
                dt.MaxResult = 2000;
                dt.Fields = new string[] { "XMLCONFIG", "ID" };
                dt.DataTableName = "OFF_TEMPLATEINFORMATION_S";
                dtList.Add(dt);

                DataSet ds = app.DataQuery.Query(dtList);
                dtTemp = ds.Tables["OFF_TEMPLATEINFORMATION_S"];
            }
            catch (System.Exception ex)
            {
                LogHelper.Error(ex);
            }
            // The configuration is returned only when exactly one row came back; zero or several
            // rows give an empty string.
            if (dtTemp.Rows.Count == 1) return dtTemp.Rows[0]["XMLCONFIG"].ToString();
            else return string.Empty;
        }

        /// <summary>
        /// The service is resolved once, when the class is first used, and shared by both query
        /// methods.
        /// </summary>
        static IApp app = ServiceHelper.GetService<IApp>();

        private static object ConvertDataByKey(object value, string key)
        {
            object returnValue = value;
            // Type names are matched case-insensitively, so "int", "Int32" and "i" all convert
            // through Convert.ToInt32. That call throws on text such as "1.5". Unknown type names
            // leave the value as the trimmed string.
            switch (key.ToUpper())
            {
                case "INT":
                case "INT32":
                case "I":
                    returnValue = Convert.ToInt32(value);
                    break;
                case "DOUBLE":
                    returnValue = Convert.ToDouble(value);
                    break;
                default:
                    returnValue = value;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// today, maxdate and mindate give today's midnight, DateTime.MaxValue and
        /// DateTime.MinValue. The relative tags subtract from the current moment and keep its time
        /// of day, so "-week" is exactly seven days before now. maxexchangedate falls through to
        /// today's midnight.
        /// </summary>
        private static DateTime GetDateTimeByTag(object value)
        {
            string tag = value.ToString().ToLower();

            DateTime dtime = DateTime.Now.Date;
            if (tag == "today")
            {
                dtime = DateTime.Now.Date;
            }
            else if (tag == "maxdate")
            {
                dtime = DateTime.MaxValue;
            }
            else if (tag == "mindate")
            {
                dtime = DateTime.MinValue;
            }
            else if (tag == "maxexchangedate")
            {
            }
            else if (tag == "-week")
            {
                dtime = DateTime.Now.AddDays(-7);
            }
            else if (tag == "-3days")
            {
                dtime = DateTime.Now.AddDays(-3);
            }
            else if (tag == "-month")
            {
                dtime = DateTime.Now.AddMonths(-1);
            }
            else if (tag == "-3month")
            {
                dtime = DateTime.Now.AddMonths(-3);
            }
            else
            {
                try
                {
                    // Any other text is parsed with the current culture. If parsing fails, the
                    // error is logged and today's midnight is kept, so a bad date filters on
                    // today.
                    dtime = Convert.ToDateTime(tag);
                }
                catch (System.Exception ex)
                {
                    LogHelper.Error(ex);
                }
            }

            return dtime;
        }

        private static NameValueCollection ParseQuery(string query)
        {
            // ParseQueryString decodes percent-escapes and '+' in both keys and values.
            NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(query);
            return nameValueCollection;
        }

        /// <summary>
        /// Returns the text after the first '?' and before the next '#'. For example, "p?x=1#top"
        /// gives "x=1", "p?x=1" gives "x=1", and a URL without '?' gives an empty string.
        /// </summary>
        private static string GetQuery(string url)
        {
            string query = null;
            int questionIndex = url.IndexOf('?');
            int poundIndex = url.IndexOf('#', questionIndex + 1);
            if (questionIndex < 0)
            {
                query = String.Empty;
            }
            else if (poundIndex < 0)
            {
                query = url.Substring(questionIndex + 1);
            }
            else
            {
                query = url.Substring(questionIndex + 1, poundIndex - (questionIndex + 1));
            }
            return query;
        }
    }
}
