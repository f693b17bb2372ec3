/*
 * Runs indicator data requests on background threads and delivers each outcome to an
 * IndexDataCallBack through one shared method, QueryHandler. The Query, QueryNormal, QueryStatics,
 * QueryRisk and QueryFunc entry points only start a background thread. The matching Start method
 * then takes one of three routes: it passes the request to DataQuery with a handle wrapping
 * QueryHandler; or it builds a text request itself, calls DataQuery.QueryIndicate, merges the
 * reply tables by security or bond code and calls QueryHandler directly; or, for risk values, it
 * computes them through CallIndexDataService from codes the callback already shows. Set
 * IndexCallBack and Gbd, and where used Type, BigColName and GetAll, before starting a query,
 * because each success or error report reads them. All of these fields are shared by every thread
 * this instance starts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using CyriTo;
using WellaNia;
using LanraVel;
using LordeRex;
using LordeRex.Entity2;
using DraviNix;
using QuateMex.Entity;
using QuateMex.Util;
using DorsaTec;
using EmSocketClient;
using static EmSocketClient.DelegateMgr;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Reflection;
using LordeRex.Entity;

namespace QuateMex.DataService
{
    /// <summary>
    /// 指标一些方法类（如数据查询）
    /// </summary>
    public class IndexDataHandler
    {

        #region Attribute
        /// <summary>
        /// 用来查询的数据对象
        /// </summary>
        private DataQuery dataQuery;
        /// <summary>
        /// 得到查询数据的句柄
        /// </summary>
        private QueryHandle _queryHandle;
        /// <summary>
        /// 回调接口
        /// </summary>
        private IndexDataCallBack indexCallBack;
        /// <summary>
        /// 返回数据
        /// </summary>
        private GridBindingData gbd;
        /// <summary>
        /// Request kind set by the caller. QueryHandler only checks it for the value BIGINDICATE,
        /// which turns on renaming of result columns through bigColName.
        /// </summary>
        private string type;
        /// <summary>
        /// Copied onto gbd.GetAll in QueryHandler just before GetIndexDataCompleted, so the
        /// callback sees the value current when the result arrives, not necessarily the value
        /// current when the query started.
        /// </summary>
        private bool getAll = false;

        /// <summary>
        /// Indicator codes that make StartFuncCall switch the bond universe from ALLB to ALLR when
        /// the requested indicator is among them. The list is filled in the constructor and only
        /// tested with Contains afterwards.
        /// </summary>
        private List<string> bondHGIndCode = new List<string>();
        /// <summary>
        /// Maps a column name as returned in the result to a replacement name. It is applied to
        /// every table of a result only when type is BIGINDICATE and the map is non-empty.
        /// </summary>
        private Dictionary<string, string> bigColName = new Dictionary<string, string>();
        Random rd = new Random();

        IApp app = ServiceHelper.GetService<IApp>();
        #endregion Attribute

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public IndexDataHandler()
        {
            try
            {
                // The handle wraps QueryHandler. Results that DataQuery delivers through it for
                // StartQuery and StartQueryStatics therefore reach the same method that the other
                // Start methods call directly.
                this._queryHandle = new QueryHandle(this.QueryHandler);
                IApp app = ServiceHelper.GetService<IApp>();
                // If the IApp lookup throws, the catch below only logs it and dataQuery stays
                // null. StartQueryNormal and StartFuncCall, which use this field, then fail inside
                // their own try blocks and take their error paths.
                this.dataQuery = app.DataQuery;
                // Entries are compared as exact strings against Indicator.IndicatorCode. Their
                // order has no effect, since only membership is tested.
                this.bondHGIndCode.Add("100000000002226");
                this.bondHGIndCode.Add("100000000003873");
                this.bondHGIndCode.Add("100000000002227");
                this.bondHGIndCode.Add("100000000002228");
                this.bondHGIndCode.Add("100000000002229");
                this.bondHGIndCode.Add("100000000002230");
                this.bondHGIndCode.Add("100000000002231");
                this.bondHGIndCode.Add("100000000002232");
                this.bondHGIndCode.Add("100000000002242");
                this.bondHGIndCode.Add("100000000002243");
                this.bondHGIndCode.Add("100000000002244");
                this.bondHGIndCode.Add("100000000002245");
                this.bondHGIndCode.Add("100000000002246");
                this.bondHGIndCode.Add("100000000002247");
                this.bondHGIndCode.Add("100000000002248");
                this.bondHGIndCode.Add("100000000002249");
                this.bondHGIndCode.Add("100000000002234");
                this.bondHGIndCode.Add("100000000002235");
                this.bondHGIndCode.Add("100000000002236");
                this.bondHGIndCode.Add("100000000002237");
                this.bondHGIndCode.Add("100000000002238");
                this.bondHGIndCode.Add("100000000002239");
                this.bondHGIndCode.Add("100000000002240");
                this.bondHGIndCode.Add("100000000002241");
                this.bondHGIndCode.Add("100000000002190");
                this.bondHGIndCode.Add("100000000002207");
                this.bondHGIndCode.Add("100000000002220");
                this.bondHGIndCode.Add("100000000002221");
                this.bondHGIndCode.Add("100000000002222");
                this.bondHGIndCode.Add("100000000002223");
                this.bondHGIndCode.Add("100000000002224");
                this.bondHGIndCode.Add("100000000002225");
                this.bondHGIndCode.Add("100000000002463");
                this.bondHGIndCode.Add("100000000002614");
                this.bondHGIndCode.Add("100000000003884");
                this.bondHGIndCode.Add("100000000002616");
                this.bondHGIndCode.Add("100000000002617");
                this.bondHGIndCode.Add("100000000002618");
                this.bondHGIndCode.Add("100000000002619");
                this.bondHGIndCode.Add("100000000003882");

            }
            catch (Exception ex)
            {
                // The constructor never lets an exception escape; a failure only logs, leaving
                // whatever was set up before it.
                LogWriter.Write("IndexDataHandler", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }
        #endregion Constructor

        #region Event Handler



        /// <summary>
        /// TCP客户端查询的回调函数
        /// </summary>
        /// <param name="data"></param>
        protected void QueryHandler(LanraVel.ResultData data)
        {
            try
            {
                // Locking on the instance serialises callbacks from the several background threads
                // this object may start, because they all share indexCallBack, gbd, type and
                // getAll.
                lock (this)
                {
                    //获得窗体完成数据传输，并且关闭进度条
                    this.indexCallBack.AfterReceiveIndexData(this.gbd.RequestID);
                    // On failure the data is not passed on. The message is shown for this request
                    // ID and logged, and GetIndexDataCompleted is not called.
                    if (data.ErrCode != ResultCode.Successful)
                    {
                        this.indexCallBack.ShowIndexDataError(data.Message, this.gbd.RequestID);
                        LogWriter.Write("***服务端***\r\nERROR: 异步回调出错:", data.Message, LogScope.Info);
                        return;
                    }
                    //回调
                    if (this.indexCallBack != null && this.gbd != null)
                    {
                        DataSet ds2 = data.Data;
                        string str = type;
                        string str2 = str;
                        // Renaming needs all of these: type equal to BIGINDICATE, at least one
                        // table, and a non-empty bigColName. For example, with bigColName {C1:
                        // Close}, a column C1 in any table becomes Close, and unmapped columns
                        // keep their names. Renaming to a name another column of the same table
                        // already has makes DataColumn throw; the outer catch logs this, and the
                        // completion callback is then skipped.
                        if (str != null && str2 == "BIGINDICATE" && ds2.Tables.Count > 0 && this.bigColName != null && this.bigColName.Count > 0)
                        {
                            foreach (DataTable tb in ds2.Tables)
                            {
                                foreach (DataColumn cn in tb.Columns)
                                {
                                    if (this.bigColName.ContainsKey(cn.ColumnName))
                                    {
                                        cn.ColumnName = this.bigColName[cn.ColumnName];
                                    }
                                }
                            }
                        }
                        // The result set, renamed or not, is attached to the shared gbd, and that
                        // same gbd object is passed to the callback. A later result overwrites
                        // GridBindingDataSet on this same object.
                        this.gbd.GridBindingDataSet = ds2;
                        this.gbd.GetAll = this.getAll;
                        this.indexCallBack.GetIndexDataCompleted(this.gbd);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("QueryHandler", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        #endregion Event Handler

        #region Public

        /// <summary>
        /// 回调接口
        /// </summary>
        public IndexDataCallBack IndexCallBack
        {
            get { return this.indexCallBack; }
            set { this.indexCallBack = value; }
        }

        /// <summary>
        /// 返回数据
        /// </summary>
        public GridBindingData Gbd
        {
            // Holds the request ID and grid layout of the current query. Every result and error
            // path reads gbd.RequestID, and StartQueryRisk also reads the first entry of its
            // GridBindingHashList.
            get { return this.gbd; }
            set { this.gbd = value; }
        }

        /// <summary>
        /// Replaceable by the caller. Setting it to null or to an empty map turns off the
        /// BIGINDICATE renaming, since QueryHandler checks for both.
        /// </summary>
        public Dictionary<string, string> BigColName
        {
            get { return this.bigColName; }
            set { this.bigColName = value; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>
        /// Only carried through to gbd.GetAll when a successful result is delivered.
        /// </summary>
        public bool GetAll
        {
            get { return this.getAll; }
            set { this.getAll = value; }
        }

        /// <summary>
        /// 查询指标+函数混合查询
        /// </summary>
        /// <param name="requests">参数</param>
        public void Query(List<DataTransmission> requests)
        {
            try
            {
                // A background thread does not keep the process alive on exit. This method returns
                // at once, and the outcome only comes back through QueryHandler and the callback.
                Thread queryThread = new Thread(this.StartQuery);
                queryThread.IsBackground = true;
                queryThread.Start(requests);
            }
            catch (Exception ex)
            {
                LogWriter.Write("Query", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 查询指标（纯指标查询）
        /// </summary>
        /// <param name="requests">参数</param>
        public void QueryNormal(Dictionary<string, List<WrapIndicatorParam4FucCall>> requests, EnumIndicatorCategory type)
        {
            try
            {
                // Bundles the grouped requests with their category into the single object that a
                // parameterised thread start accepts; StartQueryNormal unpacks it again.
                ParamWarp4EmNormalCall wp = new ParamWarp4EmNormalCall(requests, type);
                Thread queryThread = new Thread(this.StartQueryNormal);
                queryThread.IsBackground = true;
                queryThread.Start(wp);
            }
            catch (Exception ex)
            {
                LogWriter.Write("QueryNormal", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }
        /// <summary>
        /// Builds one batched text request for every indicator in every group, sends it with
        /// QueryIndicate, and reshapes the reply into one table per group key, keyed on security or
        /// bond code. Each indicator gets a fresh GUID as its TableName, so its reply table can be
        /// matched back to its group and to its field name. A requestParam that is not a
        /// ParamWarp4EmNormalCall makes the method return without reporting anything.
        /// </summary>
        public void StartQueryNormal(object requestParam)
        {
            DataSet resultDs = null;
            DataSet newDs = null;
            try
            {
                string colname = string.Empty;
                string keyfieldname = string.Empty;
                Dictionary<string, List<string>> allTableName = new Dictionary<string, List<string>>();
                ParamWarp4EmNormalCall wp = requestParam as ParamWarp4EmNormalCall;
                if (wp != null)
                {
                    EnumIndicatorCategory indicatorCategory = wp.IndicatorCategory;
                    // The category chooses the universe placed after $secucode and the key column
                    // expected in replies. BOND uses ALLB with BONDCODE, FUND uses ALLF with
                    // SECURITYCODE, and STOCK, FUTURE and BLOCK all use ALLS with SECURITYCODE.
                    switch(indicatorCategory)
                    {
                        case EnumIndicatorCategory.STOCK:
                            colname = "ALLS";
                            keyfieldname = "SECURITYCODE";
                            break;
                        case EnumIndicatorCategory.FUND:
                            colname = "ALLF";
                            keyfieldname = "SECURITYCODE";
                            break;
                        case EnumIndicatorCategory.BOND:
                            colname = "ALLB";
                            keyfieldname = "BONDCODE";
                            break;
                        case EnumIndicatorCategory.FUTURE:
                            colname = "ALLS";
                            keyfieldname = "SECURITYCODE";
                            break;
                        case EnumIndicatorCategory.BLOCK:
                            colname = "ALLS";
                            keyfieldname = "SECURITYCODE";
                            break;

                        // All and unknown categories leave both strings empty. The request then
                        // carries an empty universe and KeyField, and the later key-column
                        // handling works with an empty name.
                        case EnumIndicatorCategory.All:
                        default:
                            break;
                    }
                    string tempstr = string.Empty;
                    StringBuilder oneStr = new StringBuilder();
                    StringBuilder totalStr = new StringBuilder();
                    Dictionary<string, List<WrapIndicatorParam4FucCall>> allRequests = wp.AllRequests;
                    Dictionary<string, string> returnFieldNames = new Dictionary<string, string>();
                    int allTalbeCount = 0;
                    string oneTableName = string.Empty;
                    // Each dictionary key names a result sheet. allTableName collects, per key,
                    // the GUID table names of the indicators requested under it, and the merge
                    // step later uses these names to gather that sheet's reply tables.
                    foreach (KeyValuePair<string, List<WrapIndicatorParam4FucCall>> dataTran in allRequests)
                    {
                        if (!allTableName.ContainsKey(dataTran.Key))
                        {
                            allTableName.Add(dataTran.Key, new List<string>());
                        }
                        foreach (WrapIndicatorParam4FucCall spf in dataTran.Value)
                        {
                            Indicator indicator = spf.Indicator;
                            List<ObjectParamter> values = spf.AllParameters;
                            // oneStr gathers the comma-separated indicator codes for the $name
                            // line; its trailing comma is cut once, after all groups.
                            oneStr.Append(indicator.IndicatorCode + ",");
                            string oldindicode = Guid.NewGuid().ToString();
                            // Each indicator becomes its own request line, opened with $KeyField
                            // and the GUID TableName. Its parameters are appended to the same
                            // line, and the line is closed after the parameter loop. The GUID is
                            // the only link between the reply table and this indicator.
                            totalStr.AppendFormat("$KeyField={0},TableName={1},", keyfieldname, oldindicode);
                            allTableName[dataTran.Key].Add(oldindicode);
                            // oneTableName ends up as the first group key. It names the output
                            // table when only one indicator was requested in total.
                            if (string.IsNullOrEmpty(oneTableName))
                            {
                                oneTableName = dataTran.Key;
                            }
                            // allTalbeCount counts indicators, not groups. It decides between the
                            // merge path and the single-table copy further down.
                            ++allTalbeCount;
                            foreach (ObjectParamter single in values)
                            {
                                // Type 261 parameters are left out of the request line entirely.
                                if (single.Type == "261")
                                {
                                    continue;
                                }
                                // Types 121, 119 and 100 are date parameters, normalised in this
                                // order. The GetLatestPhase method name becomes N. Null or empty
                                // becomes today's date. A parseable date is rewritten as
                                // yyyy-MM-dd. Anything else is treated as a dotted method name
                                // whose last segment is resolved on TimeParameter.
                                if (single.Type.Equals("121") || single.Type.Equals("119") || single.Type.Equals("100"))
                                {
                                    if ( ((object)single.DefaultValue).Equals("LordeRex.TimeParameter.GetLatestPhase"))
                                    {
                                        single.DefaultValue = "N";
                                    }
                                    else if (single.DefaultValue == null || ((object)single.DefaultValue).ToString() == "")
                                    {
                                        //主要用于首页面导航器的篇幅（可能该参数不会被修改）
                                        single.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                                    }
                                    else if (DateTime.TryParse(((object)single.DefaultValue).ToString(), out DateTime result))
                                    {
                                        single.DefaultValue = result.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        // For example, a value ending in .GetLastTradingDate
                                        // yields TimeParameter's full type name plus
                                        // .GetLastTradingDate. If GetToolsMethodValue returns a
                                        // date, it replaces the value in yyyy-MM-dd form;
                                        // otherwise the original value is sent unchanged.
                                        tempstr = ((object)single.DefaultValue).ToString();
                                        tempstr = tempstr.Substring(tempstr.LastIndexOf(".") + 1);
                                        string method = string.Format("{0}.{1}", typeof(TimeParameter).FullName, tempstr);
                                        tempstr = GetMethodInfo.GetToolsMethodValue(method);
                                        if (DateTime.TryParse(tempstr, out result))

                                        {
                                            single.DefaultValue = result.ToString("yyyy-MM-dd");
                                        }
                                    }
                                }
                                // Type 314 maps its two text choices to the integers 1 and 2; any
                                // other value is sent as it is.
                                if (single.Type.Equals("314"))
                                {
                                    if (((object)single.DefaultValue).Equals("调整前"))
                                    {
                                        single.DefaultValue = 1;
                                    }
                                    else if (((object)single.DefaultValue).Equals("调整后"))
                                    {
                                        single.DefaultValue = 2;
                                    }
                                }
                                // A parameter without a name is sent as FieldName=value, and a
                                // named one as name=value.
                                bool isShowName = string.IsNullOrEmpty(single.Name);
                                string tempShowName = single.Name;
                                string tempValue = ((object)single.DefaultValue).ToString();
                                bool isDropDownSet = CreateParameter.IsDropDownSet(single.Type);
                                // Drop-down types store a JSON list of NameValue entries, and the
                                // first entry marked Selected supplies the value sent. If none is
                                // selected, the raw JSON text is sent. DefaultValue itself is not
                                // changed here, unlike in StartFuncCall.
                                if (isDropDownSet)
                                {
                                    List<NameValue> dropDownSetList = JSONHelper.DeserializeObject<List<NameValue>>(((object)single.DefaultValue).ToString());
                                    if (dropDownSetList != null && dropDownSetList.Count > 0)
                                    {
                                        for (int c = 0; c < dropDownSetList.Count; ++c)
                                        {
                                            if (dropDownSetList[c].Selected)
                                            {
                                                tempValue = dropDownSetList[c].Value;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (isShowName)
                                {
                                    // Per indicator, only the first unnamed parameter other than
                                    // type 202 is remembered. It is stored as the indicator's
                                    // FieldName and the sent value joined by a semicolon, and the
                                    // reply processing splits this to rename the value column.
                                    if (!returnFieldNames.ContainsKey(oldindicode) && single.Type != "202")
                                    {
                                        returnFieldNames.Add(oldindicode, indicator.FieldName + ";" + tempValue);
                                    }
                                    totalStr.AppendFormat("FieldName={0},", tempValue);
                                }
                                else
                                {
                                    totalStr.AppendFormat("{0}={1},", tempShowName, tempValue);
                                }
                            }
                            // Each append leaves a trailing comma, and this drops the last one.
                            // For an indicator with an unnamed parameter CLOSE and a parameter N
                            // of 5, the finished line reads
                            // $KeyField=SECURITYCODE,TableName=<guid>,FieldName=CLOSE,N=5.
                            totalStr.Remove(totalStr.Length - 1, 1);
                            totalStr.AppendFormat("{0}", Environment.NewLine);
                        }
                    }

                    // The assembled request has a $-fun header line, a $name line with all
                    // indicator codes, a $secucode line with the universe, and then one line per
                    // indicator. With no indicators at all, oneStr is empty, Remove throws, and
                    // the outer catch reports an error.
                    oneStr.Remove(oneStr.Length - 1, 1);
                    // $-fun
                    //$name=mtm12,mtm112
                    //$secucode=ALLB
                    tempstr = string.Format("$-fun{0}$name={1}{0}$secucode={2}{0}{3}",
                        Environment.NewLine, oneStr.ToString(),
                        colname, totalStr.ToString());

                    // One call fetches all indicators, and the reply is matched by table name
                    // against the GUIDs sent. A null reply ends the method without calling
                    // QueryHandler, so the callback receives neither data nor an error.
                    resultDs = dataQuery.QueryIndicate(tempstr) as DataSet;
                    newDs = new DataSet();
                    Dictionary<string, DataRow> tempInsertDr = new Dictionary<string, DataRow>();
                    if (resultDs != null)
                    {
                        try
                        {
                            for (int i = 0; i < resultDs.Tables.Count; ++i)
                            {
                                DataTable dt = resultDs.Tables[i];
                                // Tables that already carry the key column keep their column
                                // names. In the others, a SecuCode column in any letter case takes
                                // the key column name, and the remembered field column is renamed
                                // to FieldName plus field value. For example, PE;CLOSE turns a
                                // CLOSE column into PECLOSE, so several indicators returning CLOSE
                                // stay apart once merged.
                                if (!dt.Columns.Contains(keyfieldname))
                                {
                                    int columncount = dt.Columns.Count;
                                    bool issetName=false;
                                    string[] tempColname=new string[2];
                                    if(returnFieldNames.ContainsKey(dt.TableName))
                                    {
                                            issetName = true;
                                            tempColname = returnFieldNames[dt.TableName].Split(';');                                        
                                    }
                                    for (int j = 0; j < columncount; ++j)
                                    {
                                        if (dt.Columns[j].ColumnName.Equals("SecuCode", StringComparison.OrdinalIgnoreCase))
                                        {
                                            dt.Columns[j].ColumnName = keyfieldname;
                                        }
                                        if (issetName && dt.Columns[j].ColumnName.Equals(tempColname[1], StringComparison.OrdinalIgnoreCase))
                                        {
                                            dt.Columns[j].ColumnName = tempColname[0]+tempColname[1];
                                        }

                                    }
                                }
                            }
                            // With more than one indicator, the reply tables are merged into one
                            // table per group key. For example, group S with table T1
                            // (SECURITYCODE, PECLOSE; rows A, B) and table T2 (SECURITYCODE, PBX;
                            // rows B, C) yields table S with columns SECURITYCODE, PECLOSE and PBX
                            // and rows A and B. Row B gets values from both tables, A only from
                            // T1, and C is dropped because only the first table supplies rows.
                            if (allTalbeCount > 1)
                            {
                                foreach (KeyValuePair<string, List<string>> r in allTableName)
                                {
                                    // The key column is always column 0 of the merged table. Bonds
                                    // also get TEXCH, because a bond row is identified by code
                                    // plus exchange.
                                    DataTable newTable = new DataTable(r.Key);
                                    bool hasSetCode = false;
                                    newTable.Columns.Add(keyfieldname, typeof(string));
                                    if (keyfieldname.Equals("BONDCODE"))
                                    {
                                        newTable.Columns.Add("TEXCH", typeof(string));
                                    }
                                    List<string> sameSecucodedTableName = r.Value;
                                    tempInsertDr = new Dictionary<string, DataRow>();
                                    List<string> allColNames = new List<string>();
                                    foreach (string tbName in sameSecucodedTableName)
                                    {
                                        // GUIDs with no reply table are skipped, both here and in
                                        // the value copy below.
                                        if (resultDs.Tables[tbName] == null)
                                        {
                                            continue;
                                        }
                                        DataTable dt = resultDs.Tables[tbName];

                                        // Columns are added as a union over the group's tables in
                                        // request order. A name already present is not added
                                        // again, so later tables with the same column name write
                                        // into the same column.
                                        foreach (DataColumn dc in dt.Columns)
                                        {
                                            if (dc.ColumnName != "SECURITYCODE" && dc.ColumnName != "BONDCODE" && dc.ColumnName != "TEXCH" && !newTable.Columns.Contains(dc.ColumnName))
                                            {
                                                newTable.Columns.Add(dc.ColumnName, dc.DataType);
                                            }
                                        }
                                        // Only the first reply table present in the group creates
                                        // the rows, and its column 0 is read as the code.
                                        if (!hasSetCode)
                                        {
                                            Dictionary<string, string> temphasSet = new Dictionary<string, string>();
                                            for (int i = 0; i < dt.Rows.Count; ++i)
                                            {
                                                //Secucode只会有一条
                                                string tempstring = dt.Rows[i][0].ToString();
                                                // For bonds the row key is the code followed by
                                                // TEXCH, so code 123 on exchange X gives 123X. For
                                                // other categories the key is the code alone.
                                                string setKey = keyfieldname.Equals("BONDCODE") ? string.Format("{0}{1}", tempstring, dt.Rows[i]["TEXCH"]) : tempstring;
                                                // Duplicate keys (code, plus exchange for bonds)
                                                // within the first table produce only one row.
                                                if (!temphasSet.ContainsKey(setKey))
                                                {
                                                    temphasSet.Add(setKey, tempstring);
                                                    DataRow dr = newTable.NewRow();
                                                    dr[0] = tempstring;
                                                    if (keyfieldname.Equals("BONDCODE"))
                                                    {
                                                        dr["TEXCH"] = dt.Rows[i]["TEXCH"];
                                                    }
                                                    newTable.Rows.Add(dr);
                                                }
                                            }
                                            hasSetCode = true;
                                        }
                                    }
                                    // allColNames mirrors the merged table's column order, so a
                                    // source column name can be turned into a position in the
                                    // target row.
                                    foreach (DataColumn dc in newTable.Columns)
                                    {
                                        allColNames.Add(dc.ColumnName);
                                    }

                                    // tempInsertDr indexes the merged rows by the same key used
                                    // when they were created, so each source row finds its target
                                    // row in one lookup. A bond table lacking either BONDCODE or
                                    // TEXCH indexes its rows under an empty key.
                                    foreach (DataRow dr in newTable.Rows)
                                    {
                                        string tempString = string.Empty;
                                        if (wp.IndicatorCategory == EnumIndicatorCategory.BOND)
                                        {
                                            if (newTable.Columns.Contains("TEXCH") && newTable.Columns.Contains("BONDCODE"))
                                            {
                                                tempString = string.Format("{0}{1}", dr["BONDCODE"], dr["TEXCH"]);
                                            }
                                        }
                                        else
                                        {
                                            tempString = dr["SECURITYCODE"].ToString();
                                        }
                                        if (!tempInsertDr.ContainsKey(tempString))
                                        {
                                            tempInsertDr[tempString] = dr;
                                        }
                                    }
                                    // Second pass: every value from every table of the group is
                                    // copied into the matching merged row. Source rows whose key
                                    // has no merged row are ignored.
                                    foreach (string tbName in sameSecucodedTableName)
                                    {
                                        if (resultDs.Tables[tbName] == null)
                                        {
                                            continue;
                                        }
                                        DataTable dt = resultDs.Tables[tbName];
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            if (wp.IndicatorCategory == EnumIndicatorCategory.BOND)
                                            {
                                                string tempString = string.Format("{0}{1}", dr["BONDCODE"], dr["TEXCH"]);
                                                if (tempInsertDr.ContainsKey(tempString))
                                                {
                                                    foreach (DataColumn dc in dt.Columns)
                                                    {
                                                        if (!(dc.ColumnName.Equals("BONDCODE") || dc.ColumnName.Equals("TEXCH")))
                                                        {
                                                            int index = allColNames.IndexOf(dc.ColumnName);
                                                            if (index != -1)
                                                            {
                                                                // SNAME is only written while the target cell is
                                                                // still empty, so the name from the first table that
                                                                // supplies one is kept. Every other column is
                                                                // overwritten by later tables.
                                                                if (!dc.ColumnName.Equals("SNAME"))
                                                                {
                                                                    tempInsertDr[tempString][index] = dr[dc.ColumnName];
                                                                }
                                                                else
                                                                {
                                                                    if (string.IsNullOrEmpty(tempInsertDr[tempString][index].ToString()))
                                                                    {
                                                                        tempInsertDr[tempString][index] = dr[dc.ColumnName];
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }                                                                                            
                                            }
                                            else
                                            {
                                                // Non-bond rows are matched on SECURITYCODE, and
                                                // every other column is copied. For the same column
                                                // name, a later table overwrites an earlier one.
                                                string tempString = dr["SECURITYCODE"].ToString();
                                                if (tempInsertDr.ContainsKey(tempString))
                                                {

                                                    foreach (DataColumn dc in dt.Columns)
                                                    {
                                                        if (!dc.ColumnName.Equals("SECURITYCODE"))
                                                        {
                                                            int index = allColNames.IndexOf(dc.ColumnName);
                                                            tempInsertDr[tempString][index] = dr[dc.ColumnName];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    newDs.Tables.Add(newTable);
                                }
                            }
                            else if (allTalbeCount == 1)
                            {
                                // A single indicator needs no merge: the first reply table is
                                // copied and named after the group key. A reply with no tables at
                                // all makes Tables[0] throw, and that ends in the error path
                                // below.
                                DataTable newTable = resultDs.Tables[0].Copy();
                                newTable.TableName = oneTableName;
                                newDs.Tables.Add(newTable);
                            }
                            // When none of the GUID tables came back, the merged tables still
                            // exist but hold only their key columns and no rows.
                            ResultData result = new ResultData(newDs, string.Empty, 1);
                            result.ErrCode = ResultCode.Successful;
                            // QueryHandler runs synchronously on this thread, and the finally
                            // block below disposes newDs and resultDs only after it has returned.
                            this.QueryHandler(result);
                        }
                        catch (Exception ex)
                        {
                            // Any failure while reshaping the reply is sent as an error result
                            // through QueryHandler and also directly to ShowIndexDataError. The
                            // log entry includes the request text held in tempstr.
                            ResultData result = new ResultData(null, ex.Message+ "\r\n" + ex.StackTrace, 1);
                            result.ErrCode = ResultCode.Error;
                            this.QueryHandler(result);

                            this.indexCallBack.ShowIndexDataError(ex.Message + "\r\n" + ex.StackTrace, this.gbd.RequestID);
                            LogWriter.Write("StartQueryNormal", ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + tempstr, LogScope.Error);
                        }
                        finally
                        {
                            tempInsertDr.Clear();
                            if (newDs != null)
                            {
                                newDs.Dispose();
                                newDs = null;
                            }
                            if (resultDs != null)
                            {
                                resultDs.Dispose();
                                resultDs = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //case 1090276  指标3521函数call导致数据浏览器假死的问题
                ResultData result = new ResultData(null, ex.Message + "\r\n" + ex.StackTrace, 1);
                result.ErrCode = ResultCode.Error;
                // Failures outside the reshaping step, such as while building the request or
                // inside QueryIndicate, are reported the same way.
                this.QueryHandler(result);

                this.indexCallBack.ShowIndexDataError(ex.Message + "\r\n" + ex.StackTrace, this.gbd.RequestID);
                LogWriter.Write("StartQueryNormal", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }
        /// <summary>
        /// Sends each function call in wp.FunctionNames separately, one QueryIndicate call per
        /// indicator, after translating each parameter's displayed value into the code the request
        /// text expects. It then joins the reply tables on SECURITYCODE into a single table named
        /// after the DataTransmission's DataTableName. Unlike StartQueryNormal, it produces one
        /// table for the whole call and ends by calling QueryHandler with either the merged data or
        /// an error.
        /// </summary>
        public void StartFuncCall(object requestParam)
        {
            DataSet resultDs = null;
            DataSet allDs = null;
            DataSet newDs = null;
            DataTable newTable = null;
            Dictionary<string, DataRow> tempInsertDr = new Dictionary<string, DataRow>();
            try
            {
                // A requestParam that is not a ParamWarp4FenmevanCall makes the next line throw,
                // which ends in the error path.
                ParamWarp4FenmevanCall wp = requestParam as ParamWarp4FenmevanCall;
                DataTransmission dataTran = wp.DataTransmission;
                List<WrapIndicatorParam4FucCall> functionNames = wp.FunctionNames;
                EnumIndicatorCategory indicatorCategory = wp.IndicatorCategory;
                string secucode = string.Empty;
                string filedname = string.Empty;
                string tempstr = string.Empty;
                // A non-empty wp.Secucode replaces the default universe for every category. The
                // defaults match StartQueryNormal, and Index is handled like STOCK. All and
                // unknown categories leave secucode and the key field empty.
                switch (indicatorCategory)
                {
                    case EnumIndicatorCategory.STOCK:
                    case EnumIndicatorCategory.Index:
                        // $secucode =ALLS
                        if (wp.Secucode != null && wp.Secucode != string.Empty)
                        {
                            secucode = wp.Secucode;
                        }
                        else
                        {
                            secucode = "ALLS";
                        }
                        filedname = "SECURITYCODE";
                        // 0.2.6.f.7) 其他情况，以上情况不满足时，关键字设置为： $KeyField=SECURITYCODE
                        break;
                    case EnumIndicatorCategory.FUND:
                        // $secucode =ALLF
                        if (wp.Secucode != null && wp.Secucode != string.Empty)
                        {
                            secucode = wp.Secucode;
                        }
                        else
                        {
                            secucode = "ALLF";
                        }
                        filedname = "SECURITYCODE";
                        // 0.2.6.f.7) 其他情况，以上情况不满足时，关键字设置为： $KeyField=SECURITYCODE
                        break;
                    case EnumIndicatorCategory.BOND:
                        // $secucode =ALLB
                        if (wp.Secucode != null && wp.Secucode != string.Empty)
                        {
                            secucode = wp.Secucode;
                        }
                        else
                        {
                            secucode = "ALLB";
                        }
                        filedname = "BONDCODE";
                        break;
                    case EnumIndicatorCategory.FUTURE:
                        // S.1.1.	$secucode =ALLS
                        if (wp.Secucode != null && wp.Secucode != string.Empty)
                        {
                            secucode = wp.Secucode;
                        }
                        else
                        {
                            secucode = "ALLS";
                        }
                        filedname = "SECURITYCODE";
                        break;
                    case EnumIndicatorCategory.BLOCK:
                        // S.1.1.	$secucode =ALLS
                        if (wp.Secucode != null && wp.Secucode != string.Empty)
                        {
                            secucode = wp.Secucode;
                        }
                        else
                        {
                            secucode = "ALLS";
                        }
                        filedname = "SECURITYCODE";
                        break;

                    case EnumIndicatorCategory.All:
                    default:
                        break;
                }
                allDs = new DataSet();
                List<string> allTbName = new List<string>();
                foreach (WrapIndicatorParam4FucCall spf in functionNames)
                {
                    Indicator indicator = spf.Indicator;
                    List<ObjectParamter> values = spf.AllParameters;
                    // Once an indicator listed in bondHGIndCode is met while the universe is ALLB,
                    // secucode becomes ALLR. It stays ALLR for every later indicator in this call,
                    // because it is not reset per indicator.
                    if (secucode == "ALLB" && bondHGIndCode.Contains(indicator.IndicatorCode))
                    {
                        secucode = "ALLR";
                    }
                    string pricetype = string.Empty;
                    string adjusttype = string.Empty;
                    string financeType = string.Empty;
                    foreach (ObjectParamter single in values)
                    {
                        // Types 106, 274, 275 and 219 are price-basis choices stored as a JSON
                        // list of NameValue, and the selected entry's Name is turned into a code.
                        // The unadjusted, backward-adjusted and forward-adjusted choices become 1,
                        // 2 and 3, and the clean and full price choices become 1 and 2; any other
                        // name is sent as is. The parameter is then renamed type for bonds and
                        // AdjustFlag otherwise, so the request line names it explicitly.
                        if (single.Type.Equals("106") || single.Type.Equals("274") || single.Type.Equals("275") || single.Type.Equals("219"))
                        {
                            string csName = string.Empty;
                            try
                            {
                                List<NameValue> cs = JSONHelper.DeserializeObject<List<NameValue>>(((object)single.DefaultValue).ToString());
                                if (cs != null && cs.Count > 0)
                                {
                                    for (int c = 0; c < cs.Count; c++)
                                    {
                                        if (cs[c].Selected == true)
                                        {
                                            csName = cs[c].Name;
                                            break;
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                // If the text is not JSON, the raw value itself is used as the
                                // name, so a plain choice name still maps to its code. With no
                                // selected entry, the name, and so the value sent, is empty.
                                csName = ((object)single.DefaultValue).ToString();
                            }
                            switch (csName)
                            {
                                case "不复权":
                                    pricetype = "1";
                                    
                                    break;
                                case "后复权":
                                    pricetype = "2";
                                    break;
                                case "前复权":
                                    pricetype = "3";
                                    break;
                                case "净价":
                                    pricetype = "1";
                                    break;
                                case "全价":
                                    pricetype = "2";
                                    break;
                                default:
                                    pricetype = csName;
                                    break;
                            }
                            if (indicatorCategory == EnumIndicatorCategory.BOND)
                            {
                                single.Name = "type";
                            }
                            else
                            {
                                single.Name = "AdjustFlag";
                            }
                            single.DefaultValue = pricetype;
                        }
                        else
                        {
                            // For all other parameters, only the drop-down handling has an effect
                            // here: the selected entry's Value overwrites DefaultValue, so the
                            // request loop below sends it.
                            bool isShowName = string.IsNullOrEmpty(single.Name);
                            string tempShowName = single.Name;
                            string tempValue = ((object)single.DefaultValue).ToString();
                            bool isDropDownSet = CreateParameter.IsDropDownSet(single.Type);
                            if (isDropDownSet)
                            {
                                List<NameValue> dropDownSetList = JSONHelper.DeserializeObject<List<NameValue>>(((object)single.DefaultValue).ToString());
                                if (dropDownSetList != null && dropDownSetList.Count > 0)
                                {
                                    for (int c = 0; c < dropDownSetList.Count; ++c)
                                    {
                                        if (dropDownSetList[c].Selected)
                                        {
                                            single.DefaultValue = dropDownSetList[c].Value;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        //转换参数类型
                        //参考类比,到期收益率 查询参数：国债7日定存利率  
                        //查询系统参数表4   系统参数代码：D0007
                        //查询系统参数表1  系统参数值代码：10000000000025
                        if (single.Type.Equals("133"))
                        {
                            // Type 133 maps rate-source descriptions to codes 1 to 7 by substring.
                            // The checks run in order and the first match wins; an unmatched value
                            // is sent unchanged.
                            string tempString = ((object)single.DefaultValue).ToString();
                            if (tempString.Contains("一年定存"))
                            {
                                single.DefaultValue = "1";
                            }
                            else if (tempString.Contains("五年定存"))
                            {
                                single.DefaultValue = "2";
                            }
                            else if (tempString.Contains("银行间市场七日回购"))
                            {
                                single.DefaultValue = "3";
                            }
                            else if(tempString.Contains("最新发行的一年期"))
                            {
                                single.DefaultValue = "4";
                            }
                            else if (tempString.Contains("十年期国债收益"))
                            {
                                single.DefaultValue = "5";
                            }
                            else if (tempString.Contains("五年期国债收益"))
                            {
                                single.DefaultValue = "6";
                            }
                            else if (tempString.Contains("一年期国债收益"))
                            {
                                single.DefaultValue = "7";
                            }
                            
                        }
                        // Type 115 needs an exact text match for its four choices, which map to 1
                        // to 4; other values are sent unchanged.
                        if (single.Type.Equals("115"))
                        {
                            if (((object)single.DefaultValue).ToString().Equals("合并"))
                            {
                                single.DefaultValue = "1";
                            }
                            else if (((object)single.DefaultValue).ToString().Equals("母公司"))
                            {
                                single.DefaultValue = "2";
                            }
                            else if (((object)single.DefaultValue).ToString().Equals("合并调整"))
                            {
                                single.DefaultValue = "3";
                            }
                            else if (((object)single.DefaultValue).ToString().Equals("母公司调整"))
                            {
                                single.DefaultValue = "4";
                            }
                        }
                        if (single.Type.Equals("314"))
                        {
                            if (((object)single.DefaultValue).Equals("调整前"))
                            {
                                single.DefaultValue = 1;
                            }
                            else if (((object)single.DefaultValue).Equals("调整后"))
                            {
                                single.DefaultValue = 2;
                            }
                        }
                        // These types carry a date or the name of a TimeParameter date rule. A
                        // value containing one of the listed rule names is replaced by a short
                        // code; for example, GetLastTradingDate becomes P and
                        // GetOneWeekDateBeforeClosingDate becomes E1W. The checks use Contains, so
                        // their order decides the code when one name is part of another.
                        if (single.Type.Equals("310") || single.Type.Equals("121") || single.Type.Equals("101") ||
                            single.Type.Equals("100") || single.Type.Equals("119")|| single.Type.Equals("267")|| single.Type.Equals("264")|| single.Type.Equals("102")||
                            single.Type.Equals("283") || single.Type.Equals("284")|| single.Type.Equals("285"))
                        {
                            //"LordeRex.TimeParameter.GetLatestPhase"   --- "GetLatestPhase"
                            tempstr = ((object)single.DefaultValue).ToString();
                            if (tempstr.Contains("GetLatestDay") || tempstr.Contains("GetLastestClosingDate") || tempstr.Contains("GetLatestPhase"))
                            {
                                single.DefaultValue = "N";
                            }
                            else if (tempstr.Contains("GetLastTradingDate"))
                            {
                                single.DefaultValue = "P";
                            }
                            else if (tempstr.Contains("GetListingFirstDate"))
                            {
                                single.DefaultValue = "S";
                            }
                            else if (tempstr.Contains("GetThisYearFirstDay"))
                            {
                                single.DefaultValue = "YS";
                            }
                            else if (tempstr.Contains("GetThisMonthFirstDay"))
                            {
                                single.DefaultValue = "MS";
                            }
                            else if (tempstr.Contains("GetTradingDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "EP";
                            }
                            else if (tempstr.Contains("GetOneWeekDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "E1W";
                            }
                            else if (tempstr.Contains("GetTwoWeekDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "E2W";
                            }
                            else if (tempstr.Contains("Get52WeekDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "E52W";
                            }
                            else if (tempstr.Contains("GetOneMonthDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "E1M";
                            }
                            else if (tempstr.Contains("GetThreeMonthDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "E3M";
                            }
                            else if (tempstr.Contains("GetSixMonthDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "E6M";
                            }
                            else if (tempstr.Contains("GetOneYearDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "E1Y";
                            }
                            else if (tempstr.Contains("GetThreeYearDateBeforeClosingDate"))
                            {
                                single.DefaultValue = "E3Y";
                            }           
                            else if (single.DefaultValue == null || ((object)single.DefaultValue).ToString() == "")
                            {
                                //主要用于首页面导航器的篇幅（可能该参数不会被修改）
                                single.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                            }
                            else if (DateTime.TryParse(((object)single.DefaultValue).ToString(), out DateTime dateResult))
                            {
                                single.DefaultValue = dateResult.ToString("yyyy-MM-dd");
                            }

                            else
                            {
                                // Otherwise the last dotted segment is treated as a TimeParameter
                                // method name and replaced by what GetToolsMethodValue returns.
                                // Unlike StartQueryNormal, that result is kept even when it is not
                                // a date; it is only reformatted as yyyy-MM-dd when it parses.
                                single.DefaultValue = tempstr.Substring(tempstr.LastIndexOf(".") + 1);
                                string method = string.Format("{0}.{1}", typeof(TimeParameter).FullName, single.DefaultValue);
                                single.DefaultValue = GetMethodInfo.GetToolsMethodValue(method);
                                if (DateTime.TryParse(((object)single.DefaultValue).ToString(), out dateResult))
                                {
                                    single.DefaultValue = dateResult.ToString("yyyy-MM-dd");
                                }
                            }
                        } 
                        // Type 217 values of the form a:b are split: b is sent as this parameter's
                        // value and a is kept as financeType. For example, X:Y sends Y and
                        // remembers X. Values with no colon, or with more than one, are sent
                        // unchanged.
                        if (single.Type.Equals("217") && single.DefaultValue != null)
                        {
                            string[] confirmDefaultValue = ((object)single.DefaultValue).ToString().Split(':');

                            if (confirmDefaultValue.Length == 2)
                            {
                                single.DefaultValue = confirmDefaultValue[1];
                                financeType = confirmDefaultValue[0];
                            }
                        }

                        // A type 444 parameter receives that remembered prefix only if it comes
                        // after the 217 parameter in the list, since both are handled in the same
                        // pass and financeType starts empty for each indicator.
                        if (single.Type.Equals("444") && !string.IsNullOrEmpty(financeType))
                        {
                            single.DefaultValue = financeType;
                        }
                    }

                    // Each indicator gets its own GUID table name, which is kept in allTbName so
                    // the merge step can find its reply in allDs.
                    StringBuilder str = new StringBuilder();
                    string suffix = Guid.NewGuid().ToString();
                    allTbName.Add(suffix);
                    // BLOCK requests use the $-blk header and put the universe under $publishcode;
                    // all others use $-fun with $secucode. Both then open the parameter line with
                    // KeyField and TableName.
                    if (indicatorCategory == EnumIndicatorCategory.BLOCK)
                    {
                        str.AppendFormat("$-blk{0}$name={1}{0}$publishcode={2}{0}$KeyField={3},TableName={4},",
                        Environment.NewLine, indicator.IndicatorCode, secucode, filedname, suffix);
                    }
                    else
                    {
                        str.AppendFormat("$-fun{0}$name={1}{0}$secucode={2}{0}$KeyField={3},TableName={4},",
                            Environment.NewLine, indicator.IndicatorCode, secucode, filedname, suffix);
                    }
                    int count = values.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        // Type 261 parameters are skipped. An unnamed parameter other than type
                        // 279 is sent as FieldName=value, and a named one as name=value, with
                        // special handling for a parameter named type.
                        if (values[i].Type != "261")
                        {
                            if (string.IsNullOrEmpty(values[i].Name) || (values[i] != null && values[i].Name.Trim().Length == 0))
                            {
                                if (values[i].Type != "279")
                                {

                                    str.AppendFormat("FieldName={0},", values[i].DefaultValue);
                                }
                                else
                                {
                                    if (values[i].Name.Trim().Equals("type"))
                                    {
                                        tempstr = ((object)values[i].DefaultValue).ToString();
                                        str.AppendFormat("type={0},", tempstr.Substring(tempstr.Length - 1, 1));
                                    }
                                }
                            }
                            else
                            {
                                // A parameter named type, other than types 115 and 219, is sent
                                // unchanged when its value parses as an integer; otherwise only
                                // its last character is sent, so option3 is sent as type=3. Type
                                // 115 and 219 values go through the plain name=value branch.
                                if (values[i].Name.Trim().Equals("type") && values[i].Type != "115" && values[i].Type != "219")
                                {
                                    int num = 0;
                                    tempstr = ((object)values[i].DefaultValue).ToString();
                                    if(!int.TryParse(tempstr, out num))
                                    {
                                        tempstr = tempstr.Substring(tempstr.Length - 1, 1);
                                    }
                                    
                                    str.AppendFormat("type={0},", tempstr);
                                }
                                else
                                {
                                    str.AppendFormat("{0}={1},", values[i].Name.Trim(), values[i].DefaultValue);
                                }
                            }
                        }
                    }
                    // Drops the final comma and ends the request line. Since each indicator is
                    // queried on its own, the request holds just this one line after the header.
                    str.Remove(str.Length - 1, 1);
                    str.Append(Environment.NewLine);
                    tempstr = str.ToString();
                    resultDs = new DataSet();
                    resultDs = this.dataQuery.QueryIndicate(tempstr) as DataSet;

                    // Every request is logged at Info level with the indicator name, so the exact
                    // text sent can be checked in the log.
                    LogWriter.Write("数据浏览器", string.Format("指标服务-请求的指标名称:{0},请求的字符串{1}", indicator.IndicatorName, tempstr), LogScope.Info);
                    // A null reply, or one with no tables, contributes nothing, and that indicator
                    // is simply absent from the merged result. Only the first table of a reply is
                    // used.
                    if (resultDs != null && resultDs.Tables.Count >= 1)
                    {
                        //一种是相加，一个指标一个sheet，不存在没有函数的情况。一个指标多个函数的情况
                        //若指标函数形式为fun，结果集列名为SecuCode或BondCode，需更名为SecurityCode或BondCode。
                        //若指标函数形式为blk， 结果集列名为SecuCode，需更名为SecurityCode。
                        DataTable dt = resultDs.Tables[0];
                        int columncount = dt.Columns.Count;
                        for (int i = 0; i < columncount; ++i)
                        {
                            // SecuCode in any letter case becomes SECURITYCODE, which the merge
                            // needs as its key. If the table already has a SECURITYCODE column,
                            // that column is first renamed SECURITYCODE11 to avoid a name clash;
                            // for example, columns SecuCode, SECURITYCODE, X become SECURITYCODE,
                            // SECURITYCODE11, X.
                            if (dt.Columns[i].ColumnName.Equals("SecuCode", StringComparison.OrdinalIgnoreCase))
                            {
                                if (dt.Columns.Contains("SECURITYCODE"))
                                {
                                    dt.Columns["SECURITYCODE"].ColumnName = "SECURITYCODE11";
                                }
                                dt.Columns[i].ColumnName = "SECURITYCODE";
                            }
                        }
                        if (columncount > 1 && !string.IsNullOrEmpty(adjusttype))
                        {
                            dt.Columns[1].ColumnName = string.Format("{0}{1}", indicator.FieldName, adjusttype);
                        }
                        // A copy is stored because resultDs is replaced for the next indicator and
                        // disposed at the end. The copy keeps the table's own name, and the merge
                        // looks tables up by the GUID sent as TableName.
                        allDs.Tables.Add(dt.Copy());
                    }
                }
                newDs = new DataSet();
                // The output table is named after the request's DataTableName. When there are no
                // reply tables, it is added empty, with no columns, and is still reported as a
                // success.
                newTable = new DataTable(dataTran.DataTableName);
                // Two or more reply tables are joined on SECURITYCODE, as in StartQueryNormal but
                // without bond keys. Rows come from the first table found, columns are the union
                // of all tables except SECURITYCODE and TEXCH, and values from later tables
                // overwrite earlier ones for the same column.
                if (allDs.Tables.Count > 1)
                {
                    bool hasSetCode = false;
                    newTable.Columns.Add("SECURITYCODE", typeof(string));
                    tempInsertDr = new Dictionary<string, DataRow>();
                    List<string> allColNames=new List<string>();
                    foreach (string tbName in allTbName)
                    {
                        // A GUID whose reply was missing, or had no tables, has no entry in allDs
                        // and is skipped.
                        if (allDs.Tables[tbName] == null)
                        {
                            continue;
                        }
                        DataTable dt = allDs.Tables[tbName];

                        foreach (DataColumn dc in dt.Columns)
                        {
                            if (dc.ColumnName != "SECURITYCODE"&&dc.ColumnName!="TEXCH" && !newTable.Columns.Contains(dc.ColumnName))
                            {
                                newTable.Columns.Add(dc.ColumnName, dc.DataType);
                            }
                        }
                        // Rows are created from column 0 of the first table found, without
                        // removing duplicates. When a code repeats, the lookup below finds only
                        // the first of its rows, and the others keep just the code.
                        if (!hasSetCode)
                        {
                            for (int i = 0; i < dt.Rows.Count; ++i)
                            {
                                DataRow dr = newTable.NewRow();
                                    dr[0] = dt.Rows[i][0];
                                newTable.Rows.Add(dr);
                            }
                            hasSetCode = true;
                        }
                    }

                    foreach (DataColumn dc in newTable.Columns)
                    {
                        allColNames.Add(dc.ColumnName);
                    }

                    foreach (DataRow dr in newTable.Rows)
                    {
                        string tempString = dr["SECURITYCODE"].ToString();
                        if (!tempInsertDr.ContainsKey(tempString))
                        {
                            tempInsertDr[tempString] = dr;
                        }
                    }
                    foreach (string tbName in allTbName)
                    {
                        if (allDs.Tables[tbName] == null)
                        {
                            continue;
                        }
                        DataTable dt = allDs.Tables[tbName];
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Each reply row is matched by SECURITYCODE; rows whose code does not
                            // appear in the first table are dropped.
                            string tempString = dr["SECURITYCODE"].ToString();
                            if (tempInsertDr.ContainsKey(tempString))
                            {
                                foreach (DataColumn dc in dt.Columns)
                                {
                                    if (!dc.ColumnName.Equals("SECURITYCODE"))
                                    {
                                        int index = allColNames.IndexOf(dc.ColumnName);
                                        try
                                        {
                                            // Columns with no position in the merged table, such
                                            // as TEXCH, are skipped. A failing assignment, for
                                            // instance a value the target column's type cannot
                                            // hold, is logged here and rethrown to the outer
                                            // catch, which reports the error.
                                            if (index > -1)
                                            {
                                                tempInsertDr[tempString][index] = dr[dc.ColumnName];
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            LogWriter.Write("StartFuncCall", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
                                            throw;
                                        }
                                        
                                    }
                                }
                            }
                        }
                    }
                }
                else if (allDs.Tables.Count == 1)
                {
                    // A single reply table is used as is and only renamed to DataTableName.
                    newTable = allDs.Tables[0].Copy();
                    //放在循环里可能合在一起的表名不一致。
                    newTable.TableName = dataTran.DataTableName;
                }
                newDs.Tables.Add(newTable);
                ResultData result = new ResultData(newDs, string.Empty, 1);
                result.ErrCode = ResultCode.Successful;
                // The merged set is reported before the finally block disposes it, so the callback
                // runs while these tables are still held here.
                this.QueryHandler(result);
            }
            catch (Exception ex)
            {
                // Errors are logged, sent as an error result through QueryHandler, and also shown
                // directly through ShowIndexDataError.
                LogWriter.Write("StartFuncCall", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
                ResultData result = new ResultData(null, ex.Message + "\r\n" + ex.StackTrace, 1);
                result.ErrCode = ResultCode.Error;
                this.QueryHandler(result);
                this.indexCallBack.ShowIndexDataError(ex.Message + "\r\n" + ex.StackTrace, this.gbd.RequestID);
            }
            finally
            {
                tempInsertDr.Clear();
                if (newTable != null)
                {
                    newTable.Dispose();
                    newTable = null;
                }
                if (newDs != null)
                {
                    newDs.Dispose();
                    newDs = null;
                }
                if (allDs != null)
                {
                    allDs.Dispose();
                    allDs = null;
                }
                if (resultDs != null)
                {
                    resultDs.Dispose();
                    resultDs = null;
                }
            }
        }

        /// <summary>
        /// 查询指标统计量查询
        /// </summary>
        /// <param name="request">参数</param>
        public void QueryStatics(DataTransmission request)
        {
            try
            {
                // Same background-thread pattern as Query, here running StartQueryStatics with the
                // single request.
                Thread queryThread = new Thread(this.StartQueryStatics);
                queryThread.IsBackground = true;
                queryThread.Start(request);
            }
            catch (Exception ex)
            {
                LogWriter.Write("QueryStatics", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 查询风险收益指标
        /// </summary>
        /// <param name="request">参数</param>
        public void QueryRisk(DataTransmission request)
        {
            try
            {
                // Same background-thread pattern as Query, here running StartQueryRisk, which also
                // reads indexCallBack.IndexData and IndexType on that thread.
                Thread queryThread = new Thread(this.StartQueryRisk);
                queryThread.IsBackground = true;
                queryThread.Start(request);
            }
            catch (Exception ex)
            {
                LogWriter.Write("QueryRisk", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 函数调用查询
        /// </summary>
        /// <param name="funcNames">参数,方法名</param>
        public void QueryFunc(DataTransmission request, List<WrapIndicatorParam4FucCall> funcNames, EnumIndicatorCategory type, string secucode)
        {
            try
            {
                // Packs the request, the function list, the category and the optional universe
                // override into one object for StartFuncCall. A null or empty secucode keeps the
                // category's default universe.
                ParamWarp4FenmevanCall wp = new ParamWarp4FenmevanCall(request, funcNames, type, secucode);
                Thread queryThread = new Thread(this.StartFuncCall);
                queryThread.IsBackground = true;
                queryThread.Start(wp);
            }
            catch (Exception ex)
            {
                LogWriter.Write("QueryFunc", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        #endregion Public


        #region Private

        /// <summary>
        /// 开始每个请求
        /// </summary>
        /// <param name="requestParam"></param>
        public void StartQuery(object requestParam)
        {
            try
            {
                List<DataTransmission> requests = requestParam as List<DataTransmission>;

                IApp app = ServiceHelper.GetService<IApp>();
                // Passes the list to DataQuery together with the handle built in the constructor,
                // so any result delivered through that handle reaches QueryHandler. This method
                // produces no result of its own.
                app.DataQuery.Query(requests, this._queryHandle);
            }
            catch (Exception ex)
            {
                // Only exceptions thrown on this thread are reported from here, both as an error
                // result through QueryHandler and directly to ShowIndexDataError.
                ResultData result = new ResultData(null, ex.Message + "\r\n" + ex.StackTrace, 1);
                result.ErrCode = ResultCode.Error;
                this.QueryHandler(result);

                this.indexCallBack.ShowIndexDataError(ex.Message + "\r\n" + ex.StackTrace, this.gbd.RequestID);
                LogWriter.Write("StartQuery", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }
        /// <summary>
        /// 开始每个统计量请求
        /// </summary>
        /// <param name="requestParam"></param>
        public void StartQueryStatics(object requestParam)
        {
            try
            {
                DataTransmission request = requestParam as DataTransmission;

                IApp app = ServiceHelper.GetService<IApp>();
                // Same as StartQuery, but for a single statistics request sent through
                // QueryStatics.
                app.DataQuery.QueryStatics(request, this._queryHandle);
            }
            catch (Exception ex)
            {
                ResultData result = new ResultData(null, ex.Message + "\r\n" + ex.StackTrace, 1);
                result.ErrCode = ResultCode.Error;
                this.QueryHandler(result);

                this.indexCallBack.ShowIndexDataError(ex.Message + "\r\n" + ex.StackTrace, this.gbd.RequestID);
                LogWriter.Write("StartQueryStatics", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 取得统计量默认时间
        /// </summary>
        /// <param name="nameSpace"></param>
        /// <param name="className"></param>
        /// <param name="funcName"></param>
        /// <returns></returns>
        public DateTime GetReportDefaultData(string nameSpace, string className, string funcName)
        {
            // Loads nameSpace.dll from the application's startup folder, creates className with
            // its parameterless constructor, calls the public method funcName with no arguments,
            // and parses the string it returns as a date. It falls back to the current time when
            // the call fails or returns null. A returned string that does not parse yields
            // DateTime.MinValue, because TryParse sets its out value to that on failure.
            DateTime dtResult = DateTime.Now;

            try
            {
                IApp app = ServiceHelper.GetService<IApp>();

                string startPath = Application.StartupPath;
                Assembly asb = Assembly.LoadFile(Path.Combine(startPath, string.Format("{0}.dll", nameSpace)));
                // This local type is the reflected class; it hides the type field for the rest of
                // the method.
                Type type = asb.GetType(className);
                MethodInfo method = type.GetMethod(funcName);
                object instance = asb.CreateInstance(className);
                // Any exception here goes to the catch and returns the current time. Examples are
                // a missing method (method is null), a method that needs arguments, or a result
                // that is not a string.
                string result = (string)method.Invoke(instance, null);
                method = null;
                asb = null;
                type = null;
                instance = null;
                if (result != null)
                {
                    DateTime.TryParse(result, out dtResult);
                }
                return dtResult;
            }
            catch (Exception)
            {
                return dtResult;
            }
        }
        /// <summary>
        /// 开始风险收益指标请求
        /// </summary>
        /// <param name="requestParam"></param>
        public void StartQueryRisk(object requestParam)
        {
            try
            {
                // Computes risk and return values locally instead of through DataQuery. It takes
                // the codes from the table the callback currently shows, reads the settings from
                // request.Arguments, finds a risk-free rate, and calls
                // CallIndexDataService.GetCalIndex. When IndexData is null, no codes are found, or
                // Arguments is missing or not a List<ObjectParamter>, the method ends without
                // reporting anything.
                DataTransmission request = requestParam as DataTransmission;
                if (this.indexCallBack.IndexData != null)
                {

                    DataTable dtx = this.indexCallBack.IndexData.Copy();
                    List<string> codes = CallIndexDataService.GetCodes(dtx);
                    if (codes != null && codes.Count > 0)
                    {
                        string[] tempCodes = new string[codes.Count];
                        // Everything from the first dot onwards is stripped from each code, so
                        // ABC.XY is passed as ABC; codes without a dot pass unchanged.
                        for (int i = 0; i < tempCodes.Length; ++i)
                        {
                            int findex = codes[i].IndexOf('.');
                            if (findex != -1)
                            {
                                tempCodes[i] = codes[i].Substring(0, findex);
                            }
                            else
                            {
                                tempCodes[i] = codes[i];
                            }
                        }
                        EnumIndicatorCategory category = this.indexCallBack.IndexType;

                        if (request.Arguments != null)
                        {
                            List<ObjectParamter> args = request.Arguments as List<ObjectParamter>;
                            // Arguments is cleared on the request before it is read, so calling
                            // this again with the same request finds no arguments and reports
                            // nothing.
                            request.Arguments = null;
                            if (args != null)
                            {
                                DateTime startDate = DateTime.Now;
                                DateTime endDate = DateTime.Now;
                                string calcCycle = string.Empty;
                                string ReturnCalcMethod = string.Empty;
                                string IndexID = string.Empty;
                                string timeType = string.Empty;
                                double RiskFreeRate = -1;
                                string adjust = string.Empty;
                                string AdjustedYield = string.Empty;
                                for (int i = 0; i < args.Count; ++i)
                                {
                                    ObjectParamter ob = args[i];
                                    // Arguments are recognised by their Description text. Where
                                    // several share a role, such as the three calculation-cycle
                                    // descriptions, the last one in the list wins. Start and end
                                    // dates default to now when absent, and the unit-setting
                                    // argument is ignored.
                                    switch (ob.Description)
                                    {
                                        case "单位设置":
                                            continue;
                                        case "起始交易日期":
                                        case "截止交易日期":
                                            // A date argument either parses directly or is taken
                                            // as a TimeParameter method name and resolved through
                                            // GetReportDefaultData. If resolution fails, that
                                            // returns now or DateTime.MinValue.
                                            string timevalue = ((object)ob.DefaultValue).ToString();
                                            string name = ob.Name;
                                            DateTime result1 = DateTime.Now;
                                            bool isDate = DateTime.TryParse(timevalue, out result1);
                                            object thevalue = null;
                                            if (isDate)
                                            {
                                                thevalue = result1;
                                            }
                                            else
                                            {
                                                thevalue = this.GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", timevalue);
                                            }
                                            if (ob.Description == "起始交易日期")
                                            {
                                                startDate = Convert.ToDateTime(thevalue);
                                            }
                                            else
                                            {
                                                endDate = Convert.ToDateTime(thevalue);
                                            }
                                            continue;
                                        case "计算周期":
                                        case "计算周期2":
                                        case "计算周期3":
                                            calcCycle = ((object)ob.DefaultValue).ToString();
                                            continue;
                                        case "收益率计算方法":
                                            ReturnCalcMethod = ((object)ob.DefaultValue).ToString();
                                            continue;
                                        case "标的指数":
                                            IndexID = ((object)ob.DefaultValue).ToString();
                                            continue;

                                        // The risk-free argument holds a key into the rate table
                                        // loaded below, not a rate itself.
                                        case "无风险收益率":
                                            timeType = ((object)ob.DefaultValue).ToString();
                                            continue;
                                        default:
                                            // Any other argument of type 309 supplies
                                            // AdjustedYield. For the rest, the numeric Type is
                                            // looked up in CreateParameter.ParamType and its
                                            // description becomes adjust, which is passed as the
                                            // first argument of GetCalIndex; the last such
                                            // argument decides it. A non-numeric Type makes
                                            // Convert.ToInt64 throw, which ends in the error path.
                                            if (ob.Type == "309")
                                            {
                                                AdjustedYield = ((object)ob.DefaultValue).ToString();
                                                continue;
                                            }
                                            else
                                            {
                                                ParameterType tempType = CreateParameter.ParamType[Convert.ToInt64(ob.Type)];
                                                adjust = tempType.TYPEDESCRIPTION;

                                            }
                                            break;
                                    }
                                }

                                ClientCommonDataService CCDS = ClientCallBack.GetInstance().CommonDataService;
                                Dictionary<string, List<string>> tempRF_InRates = CCDS.QueryAllRfinRate();
                                // Without a risk-free key, RiskFreeRate stays -1 and is passed on
                                // as -1.
                                if (timeType != null && timeType.Length > 0)
                                {
                                    List<string> RF_InRates = new List<string>();

                                    // A key missing from the table falls back to the last list the
                                    // dictionary enumerates. An empty table leaves an empty list,
                                    // and the rate stays -1.
                                    if (tempRF_InRates.ContainsKey(timeType))
                                    {
                                        RF_InRates = tempRF_InRates[timeType];
                                    }
                                    else
                                    {
                                        foreach (List<string> value in tempRF_InRates.Values)
                                        {
                                            RF_InRates = value;
                                        }
                                    }

                                    // Locking the list serialises this scan with any other code
                                    // that locks the same list object.
                                    lock (RF_InRates)
                                    {
                                        DateTime maxDate = DateTime.MinValue;
                                        DateTime minDate = DateTime.MaxValue;
                                        double rateN2Z = -1;
                                        foreach (string item in RF_InRates)
                                        {

                                            // Each entry is day,rate. The chosen rate is that of
                                            // the latest day on or before endDate; if every day is
                                            // after endDate, the earliest day's rate is used
                                            // instead. For example, with days D1 < D2 <= endDate,
                                            // D2's rate wins. An entry without a comma or with an
                                            // unparseable part throws, which ends in the error
                                            // path.
                                            string[] tempArr = item.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                            string day = tempArr[0];
                                            string rate = tempArr[1];

                                            DateTime kk = Convert.ToDateTime(day);
                                            double kk2 = Convert.ToDouble(rate);
                                            if (kk <= endDate && kk > maxDate)
                                            {
                                                maxDate = kk;
                                                RiskFreeRate = kk2;
                                            }
                                            //最小日期对应的利率
                                            if (kk < minDate)
                                            {
                                                minDate = kk;
                                                rateN2Z = kk2;

                                            }
                                        }
                                        if (RiskFreeRate == -1 && rateN2Z != -1)
                                        {
                                            RiskFreeRate = rateN2Z;
                                        }
                                    }

                                }


                                // GetCalIndex receives the stripped codes and the settings
                                // collected above. Its result is cast with as, so anything other
                                // than a double[] reaches GetDataTable as null.
                                double[] result = CallIndexDataService.GetCalIndex(adjust, tempCodes, calcCycle, ReturnCalcMethod, startDate, endDate, category, IndexID, RiskFreeRate, AdjustedYield) as double[];
                                // The value column is named after the second column unit of the
                                // first grid binding, and the table after that binding's
                                // DataTableName. Gbd must therefore describe at least one binding
                                // with two column units.
                                DataTable dtResult = CallIndexDataService.GetDataTable(tempCodes, result, this.gbd.GridBindingHashList[0].GridColumnUnitList[1].FieldName);
                                dtResult.TableName = this.gbd.GridBindingHashList[0].DataTableName;
                                ResultData resultData = new ResultData(new DataSet() { Tables = { dtResult } }, string.Empty, 1);
                                resultData.ErrCode = ResultCode.Successful;
                                this.QueryHandler(resultData);
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported as an error result through QueryHandler and also
                // directly to ShowIndexDataError, then logged.
                ResultData result = new ResultData(null, ex.Message + "\r\n" + ex.StackTrace, 1);
                result.ErrCode = ResultCode.Error;
                this.QueryHandler(result);


                this.indexCallBack.ShowIndexDataError(ex.Message + "\r\n" + ex.StackTrace, this.gbd.RequestID);
                LogWriter.Write("StartQueryRisk", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        #endregion Private
    }
}
