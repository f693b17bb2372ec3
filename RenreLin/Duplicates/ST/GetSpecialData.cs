/*
 * Builds query parameters and loads a DataTable from one of three sources: a report request for
 * data source names starting with "RPT", a connection-string template filled with filter values,
 * or a paged or grouped backend query whose result comes back through a callback. getData trims
 * the field list with UpdateFields, starts the matching query, then waits until the shared
 * specialData field is non-null. The two handler methods and the query helpers are what fill that
 * field. After the wait, template results can be re-sorted by grid columns. PlateCodeHandle can
 * later narrow specialData to rows in a block and record that block on the shared ScommonContant.
 */
using System;
using System.Collections.Generic;
using TalreRo.SpecialEntity.Entity;
using System.Data;
using EmSocketClient.DelegateMgr;
using EmSocketClient;
using LanraVel;
using GalraNix.Helper;
using System.Threading;
using TalreRo.SpecialCommon;
using System.Windows.Forms;
using System.Text;
using TorroVan.Watch;
using TorroVan.BlockTreeList;

namespace RenreLin.ST
{
    public class GetSpecialData
    {
        /// <summary>
        /// Shared result slot. getData resets it to null, the query paths or callbacks assign it,
        /// and getData treats any non-null value as the end of the query.
        /// </summary>
        public DataTable specialData = null;
        /// <summary>
        /// 实时指标
        /// </summary>
        private string _rptRequestConnString = string.Empty;
        /// <summary>
        /// Passed as the start offset of every paged query; nothing in this class changes it from
        /// 0.
        /// </summary>
        private int _startIndex = 0;
        public DataTable SpecialData
        {
            // Returns the current specialData, which PlateCodeHandle may since have replaced or
            // emptied.
            get { return specialData; }
        }

        public string RptRequestConnString
        {
            get { return _rptRequestConnString; }
            set { _rptRequestConnString = value; }
        }

        /// <summary>
        /// Exposes the field declared further down; getData overwrites it with its argument on
        /// every call.
        /// </summary>
        public SpecialParamObject SpecialParamobject
        {
            get { return specialParamobject; }
            set { specialParamobject = value; }
        }

        /// <summary>
        /// 后台查询数据进入返回的函数
        /// </summary>
        private DelegateMgr.QueryHandle _queryHandle;

        /// <summary>
        /// 分页查询返回结果
        /// </summary>
        private DelegateMgr.SendBackHandle _pageHandle;
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="spsob"></param>
        public DataTable  getData(SpecialParamObject spsob)
        {
            // Both delegates are recreated on each call. Grouped queries report through
            // QueryHandler and ungrouped paged queries through QueryPageHandler.
            _queryHandle = new DelegateMgr.QueryHandle(QueryHandler);
            _pageHandle = new DelegateMgr.SendBackHandle(QueryPageHandler);
            // Clearing this is what the wait loop below depends on; a table left from an earlier
            // call would end the wait at once.
            specialData = null;
            // Remote block filtering in client mode adds up to two IN filters: PUBLISHCODE with
            // the selected keys, and a fund or security code with an empty list.
            if (spsob.BlnRemoteFilterBlock && CommonService.ISCLIENT == ClientType.Client)
            {
                // A null filter list is replaced so the Add calls below have a target.
                spsob.ListFilterMode = spsob.ListFilterMode ?? new List<FilterMode>();
                if (spsob.Keys != null)
                {
                    // The keys become the IN value, e.g. keys A and B give Value = {"A","B"}.
                    string[] strings = new string[spsob.Keys.Count];
                    spsob.Keys.CopyTo(strings, 0);
                    FilterMode fm;
                    #region ST 
                    // The PUBLISHCODE filter is added only when there is at least one key.
                    if (strings.Length > 0)
                    {
                        fm = new FilterMode();
                        fm.BindParam = "PUBLISHCODE";
                        fm.Filter = FILTER.IN;
                        fm.Value = strings;

                        spsob.ListFilterMode.Add(fm);
                    }
                    #endregion

                    #region  ST
                    // Added whenever Keys is non-null, even with no keys. The column is MSECUCODE
                    // when TypeName is FUND and SECURITYCODE otherwise, always with an empty array
                    // as its value.
                    fm = new FilterMode();
                    if (CommonService.TypeName == CommonService.SpeicalType.FUND)
                        fm.BindParam = "MSECUCODE";
                    else
                    fm.BindParam = "SECURITYCODE";
                    fm.Filter = FILTER.IN;
                    fm.Value = new string[] { };
                    spsob.ListFilterMode.Add(fm);
                    #endregion
                }
            }

            // Must be assigned before UpdateFields, which reads Orders, GridColumn and
            // BlockColumnName from this field. QueryMacIndicate and PlateCodeHandle also read the
            // field rather than the argument.
            this.specialParamobject = spsob;
            // Only fields used by filters, orders, groups, visible grid columns, URL or FUNDCODE
            // names, or the block column stay in the request.
            specialParamobject.Fields = UpdateFields(specialParamobject.Fields, specialParamobject.ListFilterMode, specialParamobject.Orders, specialParamobject.ColumGroups);
            // DataSourceName must be non-null here. On the report path an error or an empty result
            // leaves specialData null, so an empty table is put in its place to let the wait end.
            if (specialParamobject.DataSourceName.StartsWith("RPT"))
            {
                QueryMacIndicate(specialParamobject.Fields.ToArray());
                if (specialData == null) specialData = new DataTable();
            }
            else
            {
                // With no connection string the backend paged query is used, with Pagecount rows
                // per page starting at _startIndex.
                if (string.IsNullOrEmpty(spsob.RptRequestConnString))
                {
                    // NeedToGroup picks the callback. Grouped queries pass _queryHandle as the
                    // last argument and no page handler; ungrouped ones pass _pageHandle and no
                    // query handle.
                    if (spsob.NeedToGroup)
                    {
                        QueryHelper.QueryPageData(spsob.DataSourceName, spsob.ListFilterMode, spsob.Fields.ToArray(), spsob.ColumGroups, spsob.Orders,spsob.NeedToGroup,spsob.StatisticsEngName,null, null, _startIndex, spsob.Pagecount, _queryHandle);
                    }
                    else
                    {
                        QueryHelper.QueryPageData(spsob.DataSourceName, spsob.ListFilterMode, spsob.Fields.ToArray(), spsob.ColumGroups, spsob.Orders, spsob.NeedToGroup, spsob.StatisticsEngName, _pageHandle, null, _startIndex, spsob.Pagecount, null);
                    }
                }
                else
                {
                    // The template query runs inside QueryIndicate, and an empty table stands in
                    // when it returned no tables.
                    QueryIndicate(spsob.ListFilterMode, spsob.RptRequestConnString);
                    if (specialData == null) specialData = new DataTable();
                }
            }
            // Blocks the calling thread, checking every 200 ms until some path sets specialData.
            // If no path ever sets it, getData does not return.
            while (specialData == null)
            {
                Thread.Sleep(200);
            }
            // Sorting is applied only when the connection string is longer than 10 characters, so
            // only template results are re-sorted here.
            if (spsob.RptRequestConnString != null && spsob.RptRequestConnString.Length > 10)
            {
                string order = "";
                // Each GridColumn that has OrderBy set and whose name exists in the result adds a
                // term. For example, A ascending and B descending give "A asc,B desc,".
                for (int i = 0; i < spsob.GridColumn.Length; i++)
                {
                    if (specialData.Columns.Contains(spsob.GridColumn[i].Name) && spsob.GridColumn[i].OrderBy)
                    {
                        if (spsob.GridColumn[i].IsAsc)
                        {
                            order = order + spsob.GridColumn[i].Name + " asc,";
                        }
                        else
                        {
                            order = order + spsob.GridColumn[i].Name + " desc,";
                        }
                    }
                }
                // Drops the trailing comma, so "A asc,B desc," becomes "A asc,B desc".
                if (order.Length > 0 && order.LastIndexOf(',') == order.Length - 1)
                {
                    order = order.Substring(0, order.Length - 1);
                }
                if (!string.IsNullOrEmpty(order))
                {
                    // Sorting through the DefaultView and calling ToTable yields a new sorted
                    // table, which replaces specialData.
                    DataView dv = specialData.DefaultView;
                    dv.Sort = order;
                    specialData = dv.ToTable();
                }

            }
            return specialData;

        }
        /// <summary>
        /// 替换sql查询语句
        /// </summary>
        /// <param name="ListFilterMode"></param>
        /// <param name="connstring"></param>
        private void QueryIndicate(List<FilterMode> ListFilterMode,string connstring)
        {
            // Each filter replaces its ${BindParam} placeholder in the template. DateTime values
            // are written as yyyy-MM-dd and other values through Convert.ToString, which turns
            // null into an empty string. For example, "...code='${CODE}'" with value X1 becomes
            // "...code='X1'".
            string connStr = connstring;
            string bindpParm;
            foreach (FilterMode fm in ListFilterMode)
            {
                if (fm.Value is DateTime)
                    bindpParm=((DateTime)fm.Value).ToString("yyyy-MM-dd");
                else
                    bindpParm = Convert.ToString(fm.Value);
                string key = "${" + fm.BindParam + "}";
                connStr = connStr.Replace(key, bindpParm);
            }
            // Only the first table is used. With zero tables specialData stays null, and getData
            // then substitutes an empty table.
            DataSet ds= DataHelper.QueryIndicate(connStr) as DataSet;
            if (ds.Tables.Count > 0)
                specialData = ds.Tables[0];

        }
        /// <summary>
        /// 请求客户端的万德宏观指标
        /// </summary>
        /// <param name="fields"></param>
        private void QueryMacIndicate(string[] fields)
        {
            // Picks out the Sdate, Edate and DataColumn filters; if one of them appears twice, the
            // later entry wins.
            FilterMode fmSdate = null, fmEdate = null;
            FilterMode fmDataColumn = null;
            if (specialParamobject.ListFilterMode != null)
            {
                foreach (var filterMode in specialParamobject.ListFilterMode)
                {
                    if (filterMode.BindParam == "Sdate")
                    {
                        fmSdate = filterMode;
                    }
                    else if (filterMode.BindParam == "Edate")
                    {
                        fmEdate = filterMode;
                    }
                    else if (filterMode.BindParam == "DataColumn")
                    {
                        fmDataColumn = filterMode;
                    }
                }
            }
            var rptName = specialParamobject.DataSourceName;
            // A DataColumn filter whose Tag is a ComboxItem replaces the report name with that
            // item's RptName.
            if (fmDataColumn != null)
            {
                var dcombox = fmDataColumn.Tag as ComboxItem;
                if (dcombox != null)
                    rptName = dcombox.RptName;
            }
            // Builds a pipe-separated parameter string. With name R, fields F1, Sdate, F2 and an
            // Sdate value a, the result is "name=R|columns=F1,F2|sdate=a", and edate and top are
            // added after it.
            var parameters = string.Format("{0}{1}{2}", GetStringRptName(rptName), "|", GetStringFields(fields));

            if (fmSdate != null)
            {
                parameters = string.Format("{0}{1}{2}", parameters, "|", GetStringStartDate(fmSdate));

            }
            if (fmEdate != null)
            {
                parameters = string.Format("{0}{1}{2}", parameters, "|", GetStringEndDate(fmEdate));

            }


            // A row cap of 100000 is always appended last.
            parameters = string.Format("{0}{1}{2}", parameters, "|", "top="+100000);
            // Wraps the parameters into the request text
            // "$-edbrpt\r\n$rpt(name=R|...|top=100000)\r\n".
            var indexSql = string.Format("{0}{1}{2}", "$-edbrpt", "\r\n", "$rpt(" + parameters + ")\r\n");
           
            DataSet ds = null;
            // Failures are logged and shown in a message box only outside client mode. specialData
            // is left as it was, which is null after getData's reset.
            try
            {
                ds = DataHelper.QueryRptIndicate(indexSql) as DataSet;
            }
            catch (EmQueryException ex)
            {
                string errmsg = string.Format("cmd:\r\n {0};\r\n{1}\r\n{2}\r\n{3}", indexSql, ex.ErrorMessage, ex.ErrorType, ex.Message);
                
                TalreRo.SpecialCommon.CommonService.Log(errmsg);
                if (TalreRo.SpecialCommon.CommonService.ISCLIENT != TalreRo.SpecialEntity.Entity.ClientType.Client)
                    System.Windows.Forms.MessageBox.Show(errmsg);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                if (TalreRo.SpecialCommon.CommonService.ISCLIENT != TalreRo.SpecialEntity.Entity.ClientType.Client)
                    System.Windows.Forms.MessageBox.Show(ex.Message+ex.StackTrace);
            }
            if (ds == null)
            {
                return;
            }
            DataTable dt = null;
            if (ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
            }
            if (dt == null||dt.Rows.Count==0)
            {
                return;
            }
            int index;
            // Column names are cut at the first "||" that does not start the name, e.g.
            // "GDP||unit" becomes "GDP". A name that begins with "||" is left as is.
            foreach (DataColumn item in dt.Columns)
            {
                index=item.ColumnName.IndexOf("||");
                if (index > 0)
                {
                    string columnName=item.ColumnName.Substring(0,index);
                    item.ColumnName = columnName;
                }
            }
            // Assigned only when the first table has at least one row; an empty result leaves
            // specialData unchanged.
            specialData = dt;
            #region timer
            while (specialData == null)
            {
                Thread.Sleep(10);
            }

            #endregion
        }
        /// <summary>
        /// 截止日期
        /// </summary>
        /// <param name="fmMode"></param>
        /// <returns></returns>
        public string GetStringEndDate(FilterMode fmMode)
        {
            // DateTime values are written as yyyy-MM-dd and anything else through ToString, so a
            // null Value throws.
            if (fmMode.Value is DateTime)
            {
                return "edate=" + ((DateTime)(fmMode.Value)).ToString("yyyy-MM-dd");
            }
            else
            {
                return "edate=" + fmMode.Value.ToString();
            }
        }
        /// <summary>
        /// 开始日期
        /// </summary>
        /// <param name="fmMode"></param>
        /// <returns></returns>
        public string GetStringStartDate(FilterMode fmMode)
        {
            // Same formatting as the end date, under the sdate key.
            if (fmMode.Value is DateTime)
            {
                return "sdate=" + ((DateTime)(fmMode.Value)).ToString("yyyy-MM-dd");
            }
            else
            {
                return "sdate=" + fmMode.Value.ToString();
            }

        }
        /// <summary>
        /// 客户端万德宏观指标 字段获取
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public string GetStringFields(string[] fields)
        {
            // Sdate and Edate are not requested as columns, because the dates travel as the
            // separate sdate and edate parameters. An empty list gives "columns=".
            StringBuilder sb = new StringBuilder();
            foreach (string s in fields)
            {
                if (s == "Sdate" || s == "Edate") continue;
                if (sb.Length > 0) sb.Append(",");
                sb.Append(s);
            }
            return "columns=" + sb.ToString();
        }
        /// <summary>
        /// 指标的名字
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetStringRptName(string name)
        {
            // The name is inserted without any escaping of the "|" separator.
            return "name=" + name;
        }
        /// <summary>
        /// 筛选获取到的字段，进行整理
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="filterModes"></param>
        /// <param name="_orders"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        public List<string> UpdateFields(List<string> fields, List<FilterMode> filterModes, Dictionary<string, bool> _orders, Dictionary<GROUPTYPE, string> map)
        {
            // Input order is kept and only the first occurrence of a field is added. A field is
            // kept if any check matches, and fields matching no check are dropped from the
            // request.
            List<string> lst = new List<string>();
            foreach (string field in fields)
            {
                if (CheckFilterModesFields(field, filterModes))
                {
                    if (lst.Contains(field))
                        continue;
                    lst.Add(field);
                    continue;
                }
                // The order and grid checks read specialParamobject, so that field must be set
                // before this call, as getData does.
                if (CheckOrderFields(field, specialParamobject.Orders))
                {
                    if (lst.Contains(field))
                        continue;
                    lst.Add(field);
                    continue;
                }

                if (CheckGroupField(field, map))
                {
                    if (lst.Contains(field))
                        continue;
                    lst.Add(field);
                    continue;
                }
                if (CheckGridColumnsField(field, specialParamobject.GridColumn))
                {
                    if (lst.Contains(field))
                        continue;
                    lst.Add(field);
                    continue;
                }
                // This is a substring test, so any field whose name contains URL or FUNDCODE, such
                // as NEWSURL, is kept.
                if (field.Contains("URL") || field.Contains("FUNDCODE"))
                {
                    if (lst.Contains(field))
                        continue;
                    lst.Add(field);
                    continue;
                }
                // Keeps the block column so PlateCodeHandle can later read it from each row.
                if (field == specialParamobject.BlockColumnName)
                {
                    if (lst.Contains(field))
                        continue;
                    lst.Add(field);
                    continue;
                }
            }

            return lst;
        }

        /// <summary>
        /// 显示的列字段
        /// </summary>
        /// <param name="field"></param>
        /// <param name="gridColumns"></param>
        /// <returns></returns>
        private bool CheckGridColumnsField(string field, GridColumn[] gridColumns)
        {
            // The first column with a matching name decides the result: hidden gives false even if
            // a later column of that name is visible. A null array throws.
            foreach (GridColumn column in gridColumns)
            {
                if (field == column.Name)
                {
                    if (column.Visible)
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// 分组的字段
        /// </summary>
        /// <param name="field"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        private bool CheckGroupField(string field, Dictionary<GROUPTYPE, string> map)
        {
            // A field matches if it equals any group value, whatever the group type.
            if (map == null)
                return false;
            foreach (string value in map.Values)
            {
                if (field == value)
                    return true;

            }
            return false;
        }
        /// <summary>
        /// 排序的字段
        /// </summary>
        /// <param name="field"></param>
        /// <param name="_orders"></param>
        /// <returns></returns>
        private bool CheckOrderFields(string field, Dictionary<string, bool> _orders)
        {
            // Only the keys are compared; the ascending flag stored as each value is ignored.
            if (_orders == null)
                return false;
            foreach (string fm in _orders.Keys)
            {
                if (field == fm)
                    return true;

            }
            return false;
        }
        /// <summary>
        /// 筛选的字段
        /// </summary>
        /// <param name="field"></param>
        /// <param name="filterModes"></param>
        /// <returns></returns>
        private bool CheckFilterModesFields(string field, List<FilterMode> filterModes)
        {
            // A field matches when it equals the BindParam of any filter.
            if (filterModes == null)
                return false;
            foreach (FilterMode fm in filterModes)
            {
                if (field == fm.BindParam)
                    return true;

            }
            return false;
        }



        private SpecialParamObject specialParamobject = null;


        /// <summary>
        /// 后台查询数据进入返回的函数
        /// </summary>
        /// <param name="data"></param>
        protected virtual void QueryHandler(ResultData data)
        {
            // The thread id is removed before the error check, so it is cleared even for failed
            // queries. On failure, specialData is set to an empty table.
            CommonContant.QueryThreadIds.Remove(data.ThreadId);
            // On a failed query specialData becomes an empty table, so getData's wait still ends.
            if (data.ErrCode != ResultCode.Success)
            {
                specialData = new DataTable();
                return;
            }
            // Only the first table of the returned DataSet is taken.
            if (data.Data != null)
            {
                if (data.Data.Tables.Count > 0)
                {
                    specialData = data.Data.Tables[0];
                }
            }
            if(data.Data!=null)
            data.Data.Dispose();
            // An empty table stands in when no table came back, so the wait in getData still ends.
            if (specialData == null) specialData = new DataTable();
            // FilterPlateCode returns its argument unchanged, and the return value is not used
            // here.
            FilterPlateCode(specialData);
            #region timer
            while (specialData == null)
            {
                Thread.Sleep(10);
            }

            #endregion

        }


        /// <summary>
        /// 分页查询返回结果
        /// </summary>
        /// <param name="messageEntity"></param>
        protected virtual void QueryPageHandler(MessageEntity messageEntity)
        {
            // Tag carries the query's thread id as text; a null Tag throws before anything is
            // assigned.
            var threadid =messageEntity.Tag.ToString();
            CommonContant.QueryThreadIds.Remove(threadid);
            var _pagingData = messageEntity.MsgBody as PagingData;
            // A body that is not PagingData yields an empty table.
            if (_pagingData == null)
            {
                specialData = new DataTable();
                return;
            }
            try
            {
                // On failure the method sets specialData to an empty table, logs and returns.
                if (!messageEntity.IsSuccess)
                {
                    specialData = new DataTable();
                    CommonService.Log(string.Format("Service: IsSuccess  +{0}{1}", messageEntity.IsSuccess,
                                                    messageEntity.ServerException.Message +
                                                    messageEntity.ServerException.TargetSite));
                    return;
                }

                // A null ResultData becomes an empty table, so the waiting caller always sees a
                // non-null value.
                specialData = _pagingData.ResultData ?? new DataTable();

                FilterPlateCode(specialData);
                #region timer
                while (specialData == null)
                {
                    Thread.Sleep(10);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // On an exception the page result is disposed, and an empty table is set only if
                // nothing was assigned yet.
                LogHelper.Error(ex);
                if (_pagingData.ResultData != null)
                    _pagingData.ResultData.Dispose();
                if (specialData == null)
                    specialData = new DataTable();
            }
        }


        /// <summary>
        /// Set to true at the end of a successful PlateCodeHandle run.
        /// </summary>
        private bool _datacompleted = false;
        /// <summary>
        /// 过滤机构代码
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DataTable FilterPlateCode(DataTable dt)
        {
            // Returns the table it was given, unchanged.
            return dt;
        }

        /// <summary>
        /// 板块代码处理
        /// </summary>
        /// <param name="blockCode"></param>
        /// <param name="dtElemets"></param>
        public void PlateCodeHandle(string blockCode, object dtElemets)
        {
            // Errors are logged and not rethrown, so on failure BlockCode, BlockDetails and
            // _datacompleted keep their earlier values.
            try
            {
                // The elements come in one of two shapes: a list of encoded codes decoded by
                // FiltersCodes, or, when BlnManageComp is set, a dictionary whose keys are the
                // codes.
                List<string> platecodes = dtElemets as List<string>;
                List<DataRow> dr = new List<DataRow>();

                if (platecodes != null)
                {
                    Dictionary<string, string> dic = FiltersCodes(platecodes);

                    for (int i = 0; i < specialData.Rows.Count; i++)
                    {
                        DataRow tmp = specialData.Rows[i];
                        // The block cell can list several codes joined by '、'. A row is kept if
                        // any of them is in the set, e.g. the cell "A、B" with set {B} is kept.
                        string[] platecode = tmp[specialParamobject.BlockColumnName].ToString().Split('、');
                        foreach (string m in platecode)
                        {
                            if (dic.ContainsKey(m))
                            {
                                dr.Add(tmp);
                                break;
                            }
                        }
                    }
                    // This dictionary was built by FiltersCodes for this call only, so clearing it
                    // affects nothing else.
                    dic.Clear();
                }
                else if (specialParamobject.ScommonContant.BlnManageComp)
                {
                    #region ST
                    Dictionary<string, string> dic = dtElemets as Dictionary<string, string>;
                    if (dic != null)
                        dic = new Dictionary<string, string>(dic, dic.Comparer);
                    if (dic != null)
                    {
                        for (int i = 0; i < specialData.Rows.Count; i++)
                        {
                            DataRow tmp = specialData.Rows[i];
                            string[] platecode = tmp[specialParamobject.BlockColumnName].ToString().Split('、');
                            foreach (string m in platecode)
                            {
                                if (dic.ContainsKey(m))
                                {
                                    dr.Add(tmp);
                                    break;
                                }
                            }
                        }
                        dic.Clear();
                    }

                    #endregion
                }


                // When rows matched, specialData becomes a copy holding only those rows. With no
                // match and child publish codes present, all rows are removed. Otherwise the table
                // is left untouched.
                if (dr.Count != 0)
                {
                    specialData = null;
                    specialData = CopyToDataTable(dr.ToArray());
                    dr.Clear();
                }
                else if (specialParamobject.ScommonContant.SpecialBlockTreeList.LstChildPublishCodes.Count > 0)
                {
                    //如果子节点的数量大于0，部板块的内容都不存在，则置空。
                    specialData.Rows.Clear();
                }

                // Records the block and its raw elements on the shared object even when no
                // filtering happened.
                specialParamobject.ScommonContant.BlockCode = blockCode;
                specialParamobject.ScommonContant.BlockDetails = dtElemets;

                _datacompleted = true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// Returns null for a null or empty array. Otherwise it clones the schema of the first
        /// row's table and copies each row's values; AcceptChanges then marks the new rows
        /// Unchanged.
        /// </summary>
        public static DataTable CopyToDataTable(DataRow[] dataRows)
        {
            if (dataRows == null || dataRows.Length == 0) return null;

            DataTable retVal = dataRows[0].Table.Clone();

            for (int i = 0; i < dataRows.Length; i++)
            {
                DataRow newRow = retVal.NewRow();
                newRow.ItemArray = dataRows[i].ItemArray;
                retVal.Rows.Add(newRow);
            }
            retVal.AcceptChanges();
            return retVal;
        }
        /// <summary>
        /// 特殊处理
        /// </summary>
        /// <param name="platecodes"></param>
        /// <returns></returns>
        private Dictionary<string, string> FiltersCodes(List<string> platecodes)
        {
            // The dictionary serves as a set: every value is null and only the keys matter.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (string platecode in platecodes)
            {
                // Each entry can hold several codes separated by '}', and empty pieces are
                // skipped.
                string[] codes = platecode.Split('}');

                if (codes.Length <= 0)
                    continue;
                for (int i = 0; i < codes.Length; i++)
                {
                    string code = codes[i];
                    if (code.Length <= 0)
                        continue;
                    // In manage mode each piece is split on '$' and its second part is the code,
                    // e.g. "x$C1" gives C1. A piece without '$' throws, and PlateCodeHandle
                    // catches that.
                    if (specialParamobject.ScommonContant.BlnManageComp)
                    {
                        string[] aCode = codes[i].Split('$');
                        if (!dic.ContainsKey(aCode[1]))
                        {
                            dic[aCode[1]] = null;
                        }

                    }
                    else if (CommonService.TypeName == CommonService.SpeicalType.BROKER)
                    {
                        // For BROKER the text before the first '.' is used, e.g. "B1.X" gives B1.
                        // A piece with no dot, or one that starts with a dot, is kept whole.
                        int Pos = codes[i].IndexOf('.');
                        if (Pos > 0)
                            dic[codes[i].Substring(0, Pos)] = null;
                        else
                        {
                            dic[codes[i]] = null;
                        }
                    }
                    else
                    {
                        dic[codes[i]] = null;
                    }


                }
            }
            return dic;
        }
    }
}
