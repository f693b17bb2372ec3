/*
 * Loads a DataTable for the query described by a SpecialParamObject and can then narrow it to the
 * rows of a chosen block. getData trims the field list with UpdateFields and takes one of three
 * paths. A data source name starting with "RPT" builds a report command in QueryMacIndicate, and a
 * non-empty RptRequestConnString fills placeholders for QueryIndicate. Anything else sends
 * QueryHelper.QueryPageData with a callback. All paths meet at a loop that polls specialData every
 * 200 ms until it is not null, so every path and handler must assign it, using EmptyData when
 * nothing came back. PlateCodeHandle later filters the loaded rows by block codes.
 */
using LanraVel;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Entity;
using EmSocketClient;
using static EmSocketClient.DelegateMgr;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using TorroVan.BlockTreeList;
using GalraNix.Helper;
using System.Windows.Forms;

namespace RenreLin.ST
{
    public class GetSpecialData
    {
        /// <summary>
        /// Callbacks created on each getData call; QueryPageData receives _queryHandle when the
        /// query is grouped and _pageHandle otherwise.
        /// </summary>
        private QueryHandle _queryHandle;
        private SendBackHandle _pageHandle;
        /// <summary>
        /// Written by the query paths and by the callbacks, which may run on another thread;
        /// getData's wait loop ends as soon as it is not null.
        /// </summary>
        public DataTable specialData = null;
        /// <summary>
        /// Stays 0 in this class, so each paged query starts at the first row.
        /// </summary>
        private int _startIndex=0;
        private SpecialParamObject specialParamobject;
        private string _rptRequestConnString = string.Empty;
        private bool _datacompleted;
        public DataTable SpecialData
        {
            get { return specialData; }
        }
        public string RptRequestConnString 
        {
            get
            {
                return _rptRequestConnString;
            }
            set
            {
                _rptRequestConnString = value;
            }
        }
        public SpecialParamObject SpecialParamobject
        {
            get
            {
                return specialParamobject;
            }
            set
            {
                specialParamobject = value;
            }
        }

        public DataTable getData(SpecialParamObject spsob)
        {
            _queryHandle = new QueryHandle(QueryHandler);
            _pageHandle = new SendBackHandle(QueryPageHandler);
    
            // Only on the server with remote block filtering. When Keys is not null, it adds a
            // PUBLISHCODE IN filter holding the keys, if there are any, and always adds a
            // security-code IN filter with an empty value list, bound to MSECUCODE for
            // f10_bond_side and to SECURITYCODE otherwise.
            if (spsob.BlnRemoteFilterBlock && CommonService.ISCLIENT == ClientType.Server)
            {
                spsob.ListFilterMode = spsob.ListFilterMode ?? new List<FilterMode>();
                if (spsob.Keys != null)
                {
                    string[] tmpKey = new string[spsob.Keys.Count];
                    spsob.Keys.CopyTo(tmpKey, 0);
                    FilterMode filterMode;
                    if (tmpKey.Length > 0)
                    {
                        filterMode = new FilterMode();
                        filterMode.BindParam = "PUBLISHCODE";
                        filterMode.Filter = FILTER.IN;
                        filterMode.Value = tmpKey;
                        spsob.ListFilterMode.Add(filterMode);
                    }
                    filterMode = new FilterMode();
                    if (CommonService.TypeName == CommonService.SpeicalType.f10_bond_side)
                    {
                        filterMode.BindParam = "MSECUCODE";
                    }
                    else
                    {
                        filterMode.BindParam = "SECURITYCODE";
                    }

                    filterMode.Filter = FILTER.IN;
                    filterMode.Value = new string[0];
                    spsob.ListFilterMode.Add(filterMode);
                }
            }

            specialParamobject = spsob;

            // Must follow the assignment above, since UpdateFields reads
            // specialParamobject.Orders, GridColumn and BlockColumnName directly rather than only
            // its arguments.
            specialParamobject.Fields = UpdateFields(specialParamobject.Fields, specialParamobject.ListFilterMode, specialParamobject.Orders, specialParamobject.ColumGroups);
            if (specialParamobject.DataSourceName.StartsWith("RPT"))
            {
                // QueryMacIndicate returns without setting specialData on a failed or empty reply,
                // so EmptyData is assigned here to let the wait loop end.
                QueryMacIndicate(specialParamobject.Fields.ToArray());
                if (specialData == null) specialData = EmptyData();
            }
            else
            {
                if (string.IsNullOrEmpty(spsob.RptRequestConnString))
                {
                    if (spsob.NeedToGroup)
                    { 
                        QueryHelper.QueryPageData(spsob.DataSourceName, 
                            spsob.ListFilterMode, 
                            spsob.Fields.ToArray(),
                            spsob.ColumGroups, 
                            spsob.Orders, 
                            spsob.NeedToGroup, 
                            spsob.StatisticsEngName,
                            null, null, 
                            _startIndex, 
                            spsob.Pagecount, 
                            _queryHandle);
                    }
                    else
                    {
                        QueryHelper.QueryPageData(spsob.DataSourceName, 
                            spsob.ListFilterMode,
                            spsob.Fields.ToArray(), 
                            spsob.ColumGroups, 
                            spsob.Orders,
                            spsob.NeedToGroup,
                            spsob.StatisticsEngName,
                            _pageHandle, 
                            null, 
                            _startIndex, 
                            spsob.Pagecount,
                            null);
                    }
                }
                else 
                {
                    // This path runs synchronously; a reply with no tables leaves specialData
                    // unset, which the next line covers.
                    QueryIndicate(spsob.ListFilterMode, spsob.RptRequestConnString);
                    if (specialData == null) specialData = EmptyData();
                }
            }

            // There is no time limit: on the callback paths the calling thread stays here until
            // QueryHandler or QueryPageHandler assigns specialData.
            while (specialData == null)
            {
                Thread.Sleep(200);//wait for data;
            };
            // Only results from a connection string longer than 10 characters are sorted. The sort
            // string lists each grid column that has OrderBy and exists in the table, in
            // GridColumn order, e.g. "CODE asc,PRICE desc". DataView.ToTable then returns a new,
            // sorted table.
            if (spsob.RptRequestConnString != null && spsob.RptRequestConnString.Length > 10) 
            {
                string asc="";
                for(int i=0;i<spsob.GridColumn.Length;i++)
                {
                    if (specialData.Columns.Contains(spsob.GridColumn[i].Name) && spsob.GridColumn[i].OrderBy) 
                    {
                        if (spsob.GridColumn[i].IsAsc)
                        {
                            asc=asc+spsob.GridColumn[i].Name + " asc,";
                        }
                        else 
                        {
                            asc=asc+spsob.GridColumn[i].Name + " desc,";
                        }
                    } 
                }
                // Drops the trailing comma left by the loop above.
                if (asc.Length > 0 && asc.LastIndexOf(',') == asc.Length - 1) 
                {
                    asc = asc.Substring(0, asc.Length - 1);
                }
                if (!string.IsNullOrEmpty(asc)) 
                {
                    DataView dv = specialData.DefaultView;
                    dv.Sort =asc;
                    specialData = dv.ToTable();
                }
            }
            return specialData;
        }
        /// <summary>
        /// Replaces each "${BindParam}" placeholder in the connection string with that filter's
        /// value, formatting DateTime values as yyyy-MM-dd and passing others through
        /// Convert.ToString, which gives an empty string for null. Example: "code=${CODE}" with
        /// CODE set to "ABC" becomes "code=ABC"; a placeholder with no matching filter stays as
        /// written. Only the first table of the reply is kept.
        /// </summary>
        private void QueryIndicate(List<FilterMode> ListFilterMode, string connstring)
        {
            string rptrequestconn = connstring;
            string pradicate = string.Empty;
            string parampradicate = string.Empty;
            foreach (FilterMode item in ListFilterMode)
            {
                
                if (item.Value is DateTime)
                {
                    pradicate = ((DateTime)item.Value).ToString("yyyy-MM-dd");
                }
                else
                {
                    pradicate = Convert.ToString(item.Value);
                }
                
                parampradicate = "${"+item.BindParam+"}";
                rptrequestconn = rptrequestconn.Replace(parampradicate, pradicate);
            }
            DataSet ds = DataHelper.QueryIndicate(rptrequestconn) as DataSet;
            if(ds.Tables.Count>0)
            {
                specialData = ds.Tables[0];
            }
        }
        /// <summary>
        /// Builds a report command from the Sdate, Edate and DataColumn filters, where a later
        /// duplicate replaces an earlier one. Example: name R and fields Sdate, A, B give
        /// "$-edbrpt\r\n$rpt(name=R|columns=A,B|top=100000)\r\n", with |sdate=…|edate=… inserted
        /// before top when those filters exist.
        /// </summary>
        private void QueryMacIndicate(string[] fields)
        {

            FilterMode edate = null;
            FilterMode sdate = null;
            FilterMode dataColumn = null;
            
            if (specialParamobject.ListFilterMode != null)
            {
                foreach (var item in specialParamobject.ListFilterMode)
                {
                    if (item.BindParam == "Sdate")
                    {
                        sdate = item;
                    }
                    else if (item.BindParam == "Edate")
                    {
                        edate = item;
                    }
                    else if (item.BindParam == "DataColumn") 
                    {
                        dataColumn = item;
                    }
                }
            }
            string rptName = specialParamobject.DataSourceName;
            // A DataColumn filter whose Tag is a ComboxItem replaces the report name with that
            // item's RptName.
            if (dataColumn != null) 
            {
                ComboxItem dataItem = dataColumn.Tag as ComboxItem;
                if (dataItem != null)
                {
                    rptName = dataItem.RptName;
                }
            }

            string rptFields = string.Format("$-edbrpt\r\n$rpt({0}|{1}", GetStringRptName(rptName),GetStringFields(fields));
            if (sdate != null)
            {
                rptFields = string.Format("{0}|{1}", rptFields, GetStringStartDate(sdate));
            }
            if (edate != null)
            {
               rptFields = string.Format("{0}|{1}", rptFields, GetStringEndDate(edate));
            }
            rptFields = string.Format("{0}|top=100000)\r\n", rptFields);

            DataSet ds = null;
            // A query error is logged, with the command text for EmQueryException, and shown in a
            // message box only off the server; ds then stays null and the method returns without
            // touching specialData.
            try
            {
                ds = DataHelper.QueryRptIndicate(rptFields) as DataSet;
            }
            catch (EmQueryException exp)
            {
              
                string msg = string.Format("cmd:\r\n {0};\r\n{1}\r\n{2}\r\n{3}", rptFields, exp.ErrorMessage, exp.ErrorType, exp.Message);
                CommonService.Log(msg);
                if (CommonService.ISCLIENT != ClientType.Server)
                MessageBox.Show(msg);
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);                
                if (CommonService.ISCLIENT != ClientType.Server)
                MessageBox.Show(exp.Message + exp.StackTrace);

            }

            if (ds == null) {
                return;
            }
            DataTable dt = null;
            if (ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }

            // Column names are cut at their first "||" when it is not at the start, e.g.
            // "PRICE||x" becomes "PRICE", while a name beginning with "||" is kept as it is.
            foreach (DataColumn column in dt.Columns)
            {
                int i1= column.ColumnName.IndexOf("||");
                if (i1 > 0) 
                {
                    string cmame = column.ColumnName.Substring(0, i1);
                    column.ColumnName = cmame;
                }
            }

            specialData = dt;
            while (specialData == null)
            {
                Thread.Sleep(10);//wait for data;
            };
    
            
        }
        /// <summary>
        /// Formats a DateTime as yyyy-MM-dd and any other value with ToString, so a null Value
        /// throws.
        /// </summary>
        public string GetStringEndDate(FilterMode fmMode)
        {
            if (fmMode.Value is DateTime)
            {
                return "edate=" + ((DateTime)fmMode.Value).ToString("yyyy-MM-dd");
            }
            else 
            {
                return "edate=" + fmMode.Value.ToString();
            }
        }

        /// <summary>
        /// Same rules as GetStringEndDate, under the sdate= key.
        /// </summary>
        public string GetStringStartDate(FilterMode fmMode)
        {
            if (fmMode.Value is DateTime)
            {
                return "sdate=" + ((DateTime)fmMode.Value).ToString("yyyy-MM-dd");
            }
            else
            {
                return "sdate=" + fmMode.Value.ToString();
            }
        }

        /// <summary>
        /// Sdate and Edate are skipped because QueryMacIndicate sends them as separate segments; if
        /// no fields remain, the result is just "columns=".
        /// </summary>
        public string GetStringFields(string[] fields)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string field in fields)
            {
                if (field == "Sdate" || field == "Edate")
                {
                    continue;
                }
                if (sb.Length > 0) sb.Append(",");
                sb.Append(field);
            }
            return "columns=" + sb.ToString();
        }

        private string GetStringRptName(string name)
        {
            return "name=" + name;
        }
        /// <summary>
        /// Keeps a field that is a filter BindParam, an order key, a group-map value or a visible
        /// grid column, that contains "URL" or "FUNDCODE" as a case-sensitive substring, or that
        /// equals BlockColumnName; every other field is dropped. Repeats are removed and first-seen
        /// order is kept, e.g. [A, X, A] with only A matching gives [A].
        /// </summary>
        public List<string> UpdateFields(List<string> fields,List<FilterMode> filterModes,Dictionary<string, bool> _orders,Dictionary<GROUPTYPE, string> map) 
        {
            List<string> listfield=new List<string>();
            foreach (string item in fields)
             {
                 if (CheckFilterModesFields(item, filterModes))
                 {
                     if (!listfield.Contains(item))
                     listfield.Add(item);
                 }
                 else if (CheckOrderFields(item, specialParamobject.Orders))
                 {
                     if (!listfield.Contains(item))
                         listfield.Add(item);
                 }
                 else if (CheckGroupField(item, map))
                 {
                     if (!listfield.Contains(item))
                         listfield.Add(item);
                 }
                 else if(CheckGridColumnsField(item,specialParamobject.GridColumn))
                 {
                     if (!listfield.Contains(item))
                         listfield.Add(item);
                 }
                 else if (item.Contains("URL") || item.Contains("FUNDCODE"))
                 {
                     if (!listfield.Contains(item))
                         listfield.Add(item);
                 }
                 else if(item==specialParamobject.BlockColumnName)
                 { 
                     if (!listfield.Contains(item))
                         listfield.Add(item); 
                 } 
             }
             return listfield;
        }  

        /// <summary>
        /// The first grid column with the same name decides: the field passes only if that column
        /// is Visible.
        /// </summary>
        private bool CheckGridColumnsField(string field,GridColumn[] gridColumns)
        {
            foreach (var item in gridColumns)
            {
                if (field == item.Name)
                {
                    return item.Visible == true ? true : false;
                }
                 
            }
            return false;

        }

        /// <summary>
        /// A null map matches nothing; otherwise the field must equal one of the map's values, not
        /// its keys.
        /// </summary>
        private bool CheckGroupField(string field, Dictionary<GROUPTYPE, string> map)
        {
            if (map == null)
            {
                return false;
            }
            foreach (var item in map.Values)
            {
                if (field == item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null dictionary matches nothing; the field is compared with the keys only.
        /// </summary>
        private bool CheckOrderFields(string field, Dictionary<string, bool> _orders)
        {
            if (_orders == null)
            {
                return false;
            }
            foreach (var item in _orders.Keys)
            {
                if (field == item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null list matches nothing; the field is compared with each filter's BindParam.
        /// </summary>
        private bool CheckFilterModesFields(string field, List<FilterMode> filterModes)
        {
            if (filterModes == null) 
            {
                return false;
            }
            foreach (var item in filterModes)
            {
                if (field == item.BindParam)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Releases the thread id, then publishes the first table; the DataSet is disposed after
        /// its table is taken. An error code or a reply without a table publishes the query fields
        /// with no rows.
        /// </summary>
        protected virtual void QueryHandler(ResultData data)
        {
            specialParamobject.ScommonContant?.QueryThreadIds.Remove(data.ThreadId);
            if (data.ErrCode != 0)
            {
                specialData = EmptyData();
                return;
            }
            if (data.Data != null&&data.Data.Tables.Count>0)
            {
                specialData = data.Data.Tables[0];
            }
            else
            {
                specialData = EmptyData();
            }
            if (data.Data != null)
            {
                data.Data.Dispose();
            }
            FilterPlateCode(specialData);

            while (specialData == null)
            {
                Thread.Sleep(10);//wait for data;
            };

        }
        /// <summary>
        /// A null body or a failed response ends the wait with no rows, as a range without data does.
        /// </summary>
        protected virtual void QueryPageHandler(MessageEntity messageEntity)
        {
            string tag=messageEntity.Tag.ToString();
            specialParamobject.ScommonContant?.QueryThreadIds.Remove(tag);
            PagingData pr= messageEntity.MsgBody as PagingData;
            if (pr == null)
            {
                specialData = EmptyData();
                return;
            }
            try
            {
                if (!messageEntity.IsSuccess)
                {
                    CommonService.Log(string.Format("Service: IsSuccess  +{0}{1}",messageEntity.IsSuccess,messageEntity.ServerException.Message+ messageEntity.ServerException.TargetSite));
                    specialData = EmptyData();
                    return;
                }
                // A reply whose ResultData is null counts as an empty result.
                specialData =pr.ResultData ?? EmptyData();
                FilterPlateCode(specialData);
                while (specialData == null)
                {
                    Thread.Sleep(10);//wait for data;
                };
            } 
            catch (Exception ex)
            {
                // An exception here disposes the returned table and still assigns EmptyData when
                // nothing was set, so getData's wait ends.
                LogHelper.Error(ex);
                if (pr.ResultData != null) pr.ResultData.Dispose();
                if (specialData == null) specialData = EmptyData();
            }
        }

        /// <summary>
        /// The query's fields as columns and no rows.
        /// </summary>
        private DataTable EmptyData()
        {
            DataTable dt = new DataTable();
            specialParamobject.Fields.ForEach(f => dt.Columns.Add(f));
            return dt;
        }

        private DataTable FilterPlateCode(DataTable dt) 
        {

            return dt;
        }
        /// <summary>
        /// Narrows specialData to rows whose BlockColumnName cell, split on '、', holds a wanted
        /// code; e.g. a cell "A、B" with key B keeps the row. dtElemets is either a
        /// List&lt;string&gt; of packed code strings, turned into keys by FiltersCodes, or, when
        /// BlnManageComp is set, a Dictionary&lt;string, string&gt; whose keys are used directly.
        /// Matching rows are copied into a new table. With no match, rows are cleared only when the
        /// block tree has child publish codes; otherwise the table stays whole. Errors are logged
        /// and leave specialData as far as it got.
        /// </summary>
        public void PlateCodeHandle(string blockCode, object dtElemets) 
        {
            try
            {
                List<DataRow> listDrs = new List<DataRow>();
                List<string> platecodes = dtElemets as List<string>;
                if (platecodes != null)
                {
                    var filtersdict = FiltersCodes(platecodes);
                    for (int i = 0; i < specialData.Rows.Count; i++)
                    {
                        DataRow dr = specialData.Rows[i];

                        string[] codes = dr[specialParamobject.BlockColumnName].ToString().Split('、');
                        foreach (string item in codes)
                        {
                            if (filtersdict.ContainsKey(item))
                            {
                                listDrs.Add(dr);
                                break;
                            }
                        }
                    }
                    filtersdict.Clear();
                }
                else if (specialParamobject.ScommonContant.BlnManageComp)
                {
                    var filtersdict = dtElemets as Dictionary<string, string>;
                    if (filtersdict != null)
                    {
                        for (int i = 0; i < specialData.Rows.Count; i++)
                        {
                            DataRow dr = specialData.Rows[i];

                            string[] codes = dr[specialParamobject.BlockColumnName].ToString().Split('、');
                            foreach (string item in codes)
                            {
                                if (filtersdict.ContainsKey(item))
                                {
                                    listDrs.Add(dr);
                                    break;
                                }
                            }
                        }
                    }
                }
                if (listDrs.Count != 0)
                {
                    // CopyToDataTable returns null only for an empty array, which this branch
                    // rules out.
                    specialData = null;
                    specialData = CopyToDataTable(listDrs.ToArray());
                    listDrs.Clear();
                }
                else if (specialParamobject.ScommonContant.SpecialBlockTreeList.LstChildPublishCodes.Count > 0) 
                {
                    specialData.Rows.Clear();
                }
                // The block code and raw details are stored whether or not any row matched.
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
        /// Clones the schema of the first row's table and copies each row's values through
        /// ItemArray, so every row must fit that schema; AcceptChanges marks the copies Unchanged.
        /// A null or empty array returns null.
        /// </summary>
        public static DataTable CopyToDataTable(DataRow[] dataRows)
        {
            if (dataRows==null || dataRows.Length==0)
            {
                return null;
            }
            var tb = dataRows[0].Table.Clone();               
               
            for(int i=0;i<dataRows.Length;i++)
            {
                DataRow r = tb.NewRow();
                r.ItemArray=dataRows[i].ItemArray;
                tb.Rows.Add(r);
            }

            tb.AcceptChanges();

            return tb;
        }

        /// <summary>
        /// Splits each string on '}' and turns every non-empty piece into a key; the values are all
        /// null and only the keys are read. With BlnManageComp, the key is the second '$'-separated
        /// part, and a piece without '$' throws, which PlateCodeHandle catches. For
        /// f10_bond_structure, the key is the text before the first '.' when that '.' is not at the
        /// start; otherwise it is the whole piece. Example: "X.Q}Y" gives X and Y for
        /// f10_bond_structure, and "X.Q" and "Y" otherwise.
        /// </summary>
        private Dictionary<string, string> FiltersCodes(List<string> platecodes)
        {
            Dictionary<string, string> filtersdict = new Dictionary<string, string>();
            foreach (string item in platecodes)
            {
                string[] tmp = item.Split('}');
                if (tmp.Length > 0)
                {
                    for (int i = 0; i < tmp.Length; i++)
                    {
                        string tmpcode = tmp[i];
                        if (tmpcode.Length > 0)
                        {
                            if (specialParamobject.ScommonContant.BlnManageComp)
                            {
                                string[] arr = tmp[i].Split('$');
                                if (!filtersdict.ContainsKey(arr[1]))
                                {
                                    filtersdict[arr[1]] = null;
                                }
                            }
                            else
                            {
                                if (CommonService.TypeName == CommonService.SpeicalType.f10_bond_structure)
                                {
                                    int index = tmp[i].IndexOf('.');
                                    if (index > 0)
                                    {
                                        filtersdict[tmp[i].Substring(0, index)] = null;
                                    }
                                    else
                                    {
                                        filtersdict[tmp[i]] = null;
                                    }
                                }
                                else
                                { 
                                    filtersdict[tmp[i]] = null; 
                                }
                            }
                        }
                    }
                }
            }
            return filtersdict;
        }
    }
}
