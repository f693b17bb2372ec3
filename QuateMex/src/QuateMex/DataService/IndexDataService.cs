/*
 * Turns per-source indicator settings into query objects, sends them through IndexDataHandler
 * instances, and later copies the returned tables into a grid's copy table. GetIndexData sorts
 * each source's indicators into custom, normal, static, index-form and function groups. It builds
 * one DataTransmission per source, with fields and with filters from GetExpress, and takes each
 * handler and its request id from CreateIndexDataHandler, which draws on the shared RequestID
 * counter. The Get*Expression helpers turn JSON parameters into filter expressions, resolving
 * named relative dates by calling TimeParameter methods through GetReportDefaultData, while the
 * plain Get* helpers feed the string key that GetExpressString builds. The three merge methods
 * read the GridColumnUnitList that GetIndexData stored on each GridBindingHash to map result
 * columns onto copy-table columns, then dispose the result set and clear the hash list, so a
 * second merge of the same GridBindingData finds no hashes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using CyriTo;
using WellaNia;
using QuateMex.Entity;
using QuateMex.Util;
using EmSocketClient;
using LanraVel;
using LordeRex;
using LordeRex.Entity;
using TorroVan.Utils;
using DorsaTec;
using DraviNix;


namespace QuateMex.DataService
{
    /// <summary>
    /// Static service that builds data queries from indicator settings, sends them through
    /// IndexDataHandler and merges returned tables into grid tables. All state below is static, so
    /// it is shared by every grid in the process.
    /// </summary>
    public class IndexDataService
    {
        /// <summary>
        /// Counter behind the RequestID property. Each read hands out the current value and then
        /// increments it, so ids start at 0 and rise by one per handler.
        /// </summary>
        private static int requestID = 0;
        /// <summary>
        /// Maps an indicator NO to the row of the copy table that MergeIndexDataForBlockDuiBi
        /// writes comparison results into. A missing key leaves the row at -1, and that method then
        /// writes nothing.
        /// </summary>
        public static Dictionary<string, int> dicIndicatorRowNo = new Dictionary<string, int>();
        /// <summary>
        /// Maps a generated data table name to the NO of an indicator in that table. It is filled
        /// only for BLOCK requests. Each indicator overwrites the previous one, so the last
        /// indicator of a source wins.
        /// </summary>
        public static Dictionary<string, string> dicTalbeNameIndicatorNo = new Dictionary<string, string>();
        /// <summary>
        /// Maps an indicator NO to a numeric format string. MergeIndexDataForBlockDuiBi rounds the
        /// divisor with it before computing a percentage.
        /// </summary>
        public static Dictionary<string, string> dicIndicaotorFormatType = new Dictionary<string, string>();
        /// <summary>
        /// Data source names that are served by CustomIndexHandle instead of a built query. Callers
        /// lock on this list while reading it.
        /// </summary>
        public static List<string> CustomIndexsIdentifier = new List<string>();
        public static List<string> CustomIndexsName = new List<string>();

        public static CyriTo.IApp App
        {
            get
            {
                // Resolved on every access, so it reflects whatever service is registered at the
                // time of the call.
                return ServiceHelper.GetService<CyriTo.IApp>();
            }
        }
        /// <summary>
        /// Resolves the IApp service on each read, as App does, and returns its DataQuery. If the
        /// lookup yields null, reading DataQuery throws a NullReferenceException.
        /// </summary>
        public static DorsaTec.DataQuery DataQuery
        {
            get
            {
                IApp app = ServiceHelper.GetService<CyriTo.IApp>();
                return app.DataQuery;
            }
        }

        #region 远程客户端读数据

        /// <summary>
        /// 主题表格的读数据
        /// </summary>
        /// <param name="para">参数</param>
        public static void GetIndexData(List<DataTransPara> DataTransParaList, IndexDataCallBack indexCallBack, EnumIndicatorCategory indexType, bool getAll, ref List<int> requestIDList, string secucode)
        {
            //将在GetIndex方法的try中new，出现异常时无法立即清除。
            GridBindingData gbdNormal = new GridBindingData();
            // The handler for normal sources is created only after the loop. Its hash list must
            // exist beforehand so that every normal source can append to it.
            gbdNormal.GridBindingHashList = new List<GridBindingHash>();

            //普通请求的查询对象。
            List<DataTransmission> dtNormalList = new List<DataTransmission>();

            //风险指标的查询对象。
            Dictionary<DataTransmission, GridBindingData> dtDefineList = new Dictionary<DataTransmission, GridBindingData>();
            //计算函数的查询对象。
            Dictionary<DataTransmission, GridBindingData> dtFuncList = new Dictionary<DataTransmission, GridBindingData>();
            //计算函数指标参数类的集合
            Dictionary<string, List<WrapIndicatorParam4FucCall>> dtFuncIndicatorDic = new Dictionary<string, List<WrapIndicatorParam4FucCall>>();

            //静态指标的查询对象。
            Dictionary<DataTransmission, GridBindingData> dtStaticList = new Dictionary<DataTransmission, GridBindingData>();
            //普通数据源指标参数类的集合
            Dictionary<string, List<WrapIndicatorParam4FucCall>> dtTableStaticDic = new Dictionary<string, List<WrapIndicatorParam4FucCall>>();

            // Any exception here is logged and swallowed. Requests already sent stay sent, and
            // their ids stay in requestIDList, but later groups are not queried.
            try
            {
                // SECURITYCODE is the key column for every category except bonds. MergeIndexData
                // matches returned rows to grid rows on this key.
                string indexField = "SECURITYCODE";
                if (indexType == EnumIndicatorCategory.BOND)
                {
                    indexField = "BONDCODE";
                }
                List<GridBindingHash> gridBindingHashList = new List<GridBindingHash>();
                // Sources are handled in list order. Ids go into requestIDList in the order the
                // requests are sent: custom and per-source ids during this loop, then the shared
                // normal request, then the static, index-form and function requests.
                foreach (DataTransPara data in DataTransParaList)
                {

                    // This bond valuation source is skipped entirely unless the user is a debt
                    // member, so no column and no request are created for it.
                    if (data.DataSourceEngName.Equals("BND_ZHONGZHAI_GUZHI_ZHIBIAO") && indexType == EnumIndicatorCategory.BOND && !Authentication.IsDebtMember)
                    {
                        continue;
                    }
                    // The plain source name is what GetExpress receives on the $-prefixed path, so
                    // report-type filters there name their column as source$parameter.
                    string dataEngSourceName = data.DataSourceEngName;
                    // The lock keeps the list from changing while Contains runs and while the
                    // custom searches are issued.
                    lock (CustomIndexsIdentifier)
                    {
                        if (CustomIndexsIdentifier.Contains(dataEngSourceName))
                        {
                            foreach (Indicator item in data.IndicatorList)
                            {
                                CustomIndexHandle customhandle = new CustomIndexHandle(indexCallBack, getAll);
                                // Each custom indicator gets its own handler and its own id. -1
                                // means no request was sent, so it is not recorded.
                                int requestID = -1;
                                customhandle.SearchAllIndexs(item, ref requestID);
                                if (requestID != -1)
                                {
                                    requestIDList.Add(requestID);
                                }
                            }
                            // Custom sources are not part of the generic query path below.
                            continue;
                        }
                    }

                    //一个表格数据表的网格控件的数据列
                    GridBindingHash gridBindingHash = new GridBindingHash();
                    // One DataTransmission per data source. All non-function indicators of the
                    // source share its fields and filters.
                    DataTransmission dataTransmissionNormal = new DataTransmission();
                    // This one object is stored by reference in whichever of dtNormalList,
                    // dtStaticList, dtDefineList and dtFuncList its indicators fall into. Fields
                    // and filters added later in this iteration therefore reach every request
                    // built from it.
                    dataTransmissionNormal.Filters = new List<Expression>();
                    dataTransmissionNormal.DataSource = data.DataSourceEngName;
                    // No row limit is sent with the query.
                    dataTransmissionNormal.MaxResult = int.MaxValue;
                    //创建前台报表表格数据表名称，作为该数据表的Key值。
                    string rptDataTable = (GUIDHelper.Instance.GetGuid()).ToString();
                    // MergeIndexData looks the result up as
                    // GridBindingDataSet.Tables[hash.DataTableName], so the result table has to
                    // come back under this same GUID name for its values to be copied.
                    gridBindingHash.DataTableName = rptDataTable;
                    dataTransmissionNormal.DataTableName = rptDataTable;
                    //设置网格控件的第一列
                    List<GridColumnUnit> gridColumnUnitList = new List<GridColumnUnit>();
                    GridColumnUnit firstColumnUnit = new GridColumnUnit();
                    firstColumnUnit.ColumnNO = indexField;
                    firstColumnUnit.FieldName = indexField;
                    gridColumnUnitList.Add(firstColumnUnit);
                    // Bond grids also carry the exchange and short name. MergeIndexData uses these
                    // columns to build the bond match key.
                    if (indexType == EnumIndicatorCategory.BOND)
                    {
                        string transCode = "TEXCH";
                        GridColumnUnit texchColumnUnit = new GridColumnUnit();
                        texchColumnUnit.ColumnNO = transCode;
                        texchColumnUnit.FieldName = transCode;
                        gridColumnUnitList.Add(texchColumnUnit);
                        string securityShortName = "SNAME";
                        GridColumnUnit snameColumnUnit = new GridColumnUnit();
                        snameColumnUnit.ColumnNO = securityShortName;
                        snameColumnUnit.FieldName = securityShortName;
                        gridColumnUnitList.Add(snameColumnUnit);

                    }
                    //定义一个DataTable列与指标表示的对应关系的集合(带括号的列名,指标)
                    Dictionary<Indicator, string> dicIndXDataTableName = new Dictionary<Indicator, string>();

                    //百分比比例的字典
                    Dictionary<Indicator, decimal> dicIndProportion = new Dictionary<Indicator, decimal>();

                    //对指标分类，区分普通，静态，计算函数和风险指标的对象
                    List<IndicateRequestType> indUnitList = new List<IndicateRequestType>();

                    //判断当前数量源下的指标是否处于中间表格中间
                    bool isMiddleTableBigColumn = false;
                    // First pass: it only classifies indicators and collects naming and proportion
                    // entries. Grid columns are built in the second pass below, after each
                    // indicator's entries exist.
                    foreach (Indicator indicatorData in data.IndicatorList)
                    {
                        // Only BLOCK grids need the table-to-indicator lookup that the comparison
                        // merge reads.
                        if (indexType == EnumIndicatorCategory.BLOCK)
                        {
                            if (dicTalbeNameIndicatorNo.ContainsKey(rptDataTable))
                            {
                                dicTalbeNameIndicatorNo[rptDataTable] = indicatorData.NO;
                            }
                            else
                            {
                                dicTalbeNameIndicatorNo.Add(rptDataTable, indicatorData.NO);
                            }
                        }
                        #region 循环指标
                        //是否是静态数据
                        bool isStatic = false;
                        //该指标是否需要调用函数
                        bool isCallFunc = false;
                        // Becomes true at the first parameter whose type
                        // CreateParameter.IsIndexFormType accepts. Such an indicator is later
                        // routed to dtDefineList and sent with QueryRisk, unless it is also a
                        // function indicator, which the dispatch loop checks first.
                        bool isCallIndex = false;
                        // IndicatorType "1" marks a custom indicator. Its field name comes from
                        // EngName, falling back to IndicatorPYName when EngName is null or empty.
                        // IndicatorType must not be null, because Trim is called on it.
                        if (indicatorData.IndicatorType.Trim().Equals("1")) // 自定义指标的英文名称的获取
                        {
                            indicatorData.FieldName = indicatorData.EngName;
                            if (string.IsNullOrEmpty(indicatorData.FieldName))
                            {
                                // The renamed FieldName is the base that a drop-down suffix is
                                // appended to further below, so a custom indicator's suffixed
                                // column starts with its EngName or IndicatorPYName.
                                indicatorData.FieldName = indicatorData.IndicatorPYName;
                            }
                        }
                        //处理普通数据源和静态数据源
                        if (indicatorData.DefineIndicator == null)
                        {
                            //一个表格数据表只能有一个静态名称、需要进行相应的修改
                            if (dataTransmissionNormal.StatisticsEngName == null || dataTransmissionNormal.StatisticsEngName.Length == 0)
                            {
                                // StatisticsEngName is set once per source, by the first indicator
                                // with a non-empty StaticName, and only that indicator is flagged
                                // static. Later indicators with a StaticName of their own are
                                // classified as if they had none.
                                if (indicatorData.StaticName != null && indicatorData.StaticName.Length > 0)
                                {
                                    dataTransmissionNormal.StatisticsEngName = indicatorData.StaticName;
                                    if (!isStatic)
                                    {
                                        isStatic = true;
                                    }

                                }
                            }

                            // This test compares the untrimmed IndicatorType, while the rename
                            // above trims it, so a value such as " 1 " renames the field but does
                            // not make the indicator a function call.
                            if (indicatorData.IndicatorType != null && indicatorData.IndicatorType.Equals("1"))
                            {
                                isCallFunc = true;
                            }
                            // An indicator without ParaMeters keeps this empty list, and its
                            // WrapIndicatorParam4FucCall then carries the empty list rather than
                            // null.
                            List<ObjectParamter> funcParaList = new List<ObjectParamter>();
                            if (indicatorData.ParaMeters != null && indicatorData.ParaMeters.Length > 0)
                            {
                                // ParaMeters is a JSON list of ObjectParamter. A parse failure
                                // throws, and the outer catch then aborts the whole call.
                                funcParaList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicatorData.ParaMeters);
                                foreach (ObjectParamter param in funcParaList)
                                {
                                    string paramType = param.Type;
                                    // Parameter kinds are checked in this order: the index-form
                                    // test first, then 261, then 202, then drop-down sets other
                                    // than type 279. A single parameter can set the index-form
                                    // flag and also be handled by one of the later branches.
                                    bool isDropDownSet = CreateParameter.IsDropDownSet(paramType);
                                    if (!isCallIndex)
                                    {
                                        // The first index-form parameter marks the indicator. The
                                        // parameter list of the first such indicator becomes the
                                        // query's Arguments and is not replaced later.
                                        isCallIndex = CreateParameter.IsIndexFormType(paramType);
                                        if (isCallIndex && dataTransmissionNormal.Arguments == null)
                                        {
                                            dataTransmissionNormal.Arguments = funcParaList;
                                        }
                                    }
                                    // Type 261 carries a display proportion. In MergeIndexData,
                                    // returned values are divided by it; for example, 2500 with a
                                    // proportion of 100 is shown as 25.
                                    if (paramType == "261")
                                    {
                                        //处理百分比显示的指标。（后台还要特殊处理大小顺序）
                                        dicIndProportion[indicatorData] = UnitDataHandle.GetUnitProportion(param.DefaultValue.ToString());
                                    }
                                    else if (paramType == "202") // 动态命名指标处理
                                    {
                                        // Type 202 gives the column name to read from the result
                                        // directly.
                                        dicIndXDataTableName[indicatorData] = param.DefaultValue.ToString();
                                    }
                                    else if (isDropDownSet && param.Type != "279")
                                    {
                                        // For a drop-down, DefaultValue holds a JSON list of
                                        // options. The first option with Selected true appends its
                                        // Value to the field name; for example, FieldName PE with
                                        // the selected value _3 gives the column PE_3. With no
                                        // selected option, no entry is written and the plain
                                        // FieldName is used.
                                        List<NameValue> nameValueList = JSONHelper.DeserializeObject<List<NameValue>>(param.DefaultValue.ToString());
                                        if (nameValueList != null && nameValueList.Count > 0)
                                        {
                                            for (int i = 0; i < nameValueList.Count; i++)
                                            {
                                                if (nameValueList[i].Selected == true)
                                                {
                                                    string suffix = nameValueList[i].Value;
                                                    // This branch and type 202 write the same dictionary
                                                    // entry, so when an indicator has several naming
                                                    // parameters, the one that comes last in the JSON
                                                    // decides the column name.
                                                    dicIndXDataTableName[indicatorData] = string.Format("{0}{1}", indicatorData.FieldName, suffix);
                                                    break;
                                                }
                                            }

                                        }

                                    }
                                }
                            }
                            // Function indicators are collected per table and sent by QueryFunc.
                            // The dtFuncList key is the shared query object, so all function
                            // indicators of one source produce a single function request.
                            if (isCallFunc)
                            {
                                WrapIndicatorParam4FucCall wrapParams = new WrapIndicatorParam4FucCall(indicatorData, funcParaList);
                                // This deep copy goes through BinaryFormatter, so DataTransmission
                                // and everything it references must be serializable, or the call
                                // throws.
                                DataTransmission clonedataTransmissionFunc = (DataTransmission)DeepClone(dataTransmissionNormal);
                                clonedataTransmissionFunc.DataTableName = rptDataTable;
                                // dtFuncIndicatorDic is keyed by the GUID table name, so every
                                // function indicator of this source lands in one list, which
                                // QueryFunc later receives as a whole.
                                if (!dtFuncIndicatorDic.ContainsKey(dataTransmissionNormal.DataTableName))
                                {
                                    dtFuncIndicatorDic.Add(dataTransmissionNormal.DataTableName, new List<WrapIndicatorParam4FucCall>());
                                }
                                dtFuncIndicatorDic[dataTransmissionNormal.DataTableName].Add(wrapParams);
                                GridBindingData gbdFunc = new GridBindingData();
                                gbdFunc.GridBindingHashList = new List<GridBindingHash>();
                                gbdFunc.GridBindingHashList.Add(gridBindingHash);

                                // Each further function indicator of the source replaces this
                                // value with an equivalent GridBindingData holding the same hash,
                                // so one function request per source remains.
                                dtFuncList[dataTransmissionNormal] = gbdFunc;
                            }
                            else
                            {
                                WrapIndicatorParam4FucCall wrapParams = new WrapIndicatorParam4FucCall(indicatorData, funcParaList);
                                // Non-function indicators are grouped per table for QueryNormal.
                                // Only tables that end up on the normal path are read from this
                                // map.
                                if (!dtTableStaticDic.ContainsKey(dataTransmissionNormal.DataTableName))
                                {
                                    dtTableStaticDic.Add(dataTransmissionNormal.DataTableName, new List<WrapIndicatorParam4FucCall>());
                                }
                                dtTableStaticDic[dataTransmissionNormal.DataTableName].Add(wrapParams);
                            }
                            // Indicators with a DefineIndicator get no IndicateRequestType, so
                            // they trigger no request on their own.
                            indUnitList.Add(new IndicateRequestType(indicatorData, isCallIndex, isCallFunc, isStatic));
                        }
                        #endregion
                    }
                    //设置对象执行查询前的数据表名称、否则出现MS SQL SERVER语法错误
                    dataTransmissionNormal.DataTableName = rptDataTable;

                    // Written only on the isMiddleTableBigColumn path and handed only to that
                    // path's per-source handler. The shared normal handler receives null instead.
                    Dictionary<string, string> bigColName = new Dictionary<string, string>();
                    Dictionary<string, List<Indicator>> indexDicByName = new Dictionary<string, List<Indicator>>();
                    #region 循环数据源下的指标
                    // Second pass over the same indicators. It builds grid columns and filters
                    // once all names and proportions are known.
                    foreach (Indicator indicatorData in data.IndicatorList)
                    {
                        // DefineIndicator entries are skipped again here, so they get no grid
                        // column and add no filter.
                        if (indicatorData.DefineIndicator != null)
                        {
                            continue;
                        }
                        // ColumnNO is the indicator NO, so the merge writes results into
                        // copy-table columns named after indicator numbers, while FieldName names
                        // the result column to read from.
                        GridColumnUnit item = new GridColumnUnit();
                        item.ColumnNO = indicatorData.NO;
                        //获取当前指标的转换比例
                        if (dicIndProportion.ContainsKey(indicatorData))
                        {
                            // The proportion stays on the column unit. MergeIndexData later reads
                            // it from there and divides copied values by it.
                            item.Proportion = dicIndProportion[indicatorData];
                        }
                        //工作台指标集会有这样的指标出现
                        if (isMiddleTableBigColumn)
                        {
                            // The data source is prefixed with "$" so that the same field from two
                            // sources maps to distinct columns. bigColName maps the column back to
                            // the plain field name for the handler.
                            item.FieldName = indicatorData.DataSourceEngName + "$" + indicatorData.FieldName;
                            bigColName[item.FieldName] = indicatorData.FieldName;
                        }
                        else if (dicIndXDataTableName.ContainsKey(indicatorData))
                        {
                            // A name from a type-202 or drop-down parameter replaces the plain
                            // FieldName, both in the grid column and, through the field list
                            // below, in the query.
                            item.FieldName = dicIndXDataTableName[indicatorData];
                        }
                        else
                        {
                            // Function indicators are not excluded in this pass, so their columns
                            // sit in the same hash that QueryFunc results are merged through.
                            item.FieldName = indicatorData.FieldName;
                        }
                        // In this overload, an SNAME or BONDCODE indicator does not add a column.
                        // It re-labels the existing key column with the indicator's NO, so the
                        // value lands under that indicator.
                        if (item.FieldName.Equals("SNAME"))
                        {
                            foreach (GridColumnUnit element in gridColumnUnitList)
                            {
                                if (element.FieldName.Equals("SNAME"))
                                {
                                    element.ColumnNO = item.ColumnNO;
                                }
                            }
                        }
                        else if (item.FieldName.Equals("BONDCODE"))
                        {
                            foreach (GridColumnUnit element in gridColumnUnitList)
                            {
                                if (element.FieldName.Equals("BONDCODE"))
                                {
                                    element.ColumnNO = item.ColumnNO;
                                }
                            }
                        }
                        else
                        {
                            gridColumnUnitList.Add(item);
                        }
                        #region 添加参数
                        // Filters of every indicator in the source are appended to one Filters
                        // list on the shared query object, so they all travel with each request
                        // built from that object.
                        if (indicatorData.ParaMeters != null && indicatorData.ParaMeters.Length > 0)
                        {
                            if (isMiddleTableBigColumn)
                            {
                                //需要区分每个指标查询的表名称，确保两个同指标时查询的结果可以处理为不同的列相应两个指标。									
                                List<Expression> expressions = GetExpress(indicatorData.ParaMeters, indexType, dataEngSourceName);
                                // GetExpress returns null when parsing or conversion throws. In
                                // that case no filter is added and nothing is logged.
                                if (expressions != null && expressions.Count > 0)
                                {
                                    dataTransmissionNormal.Filters.AddRange(expressions);
                                }
                            }
                            else
                            {
                                List<Expression> expressions = GetExpress(indicatorData.ParaMeters, indexType);
                                if (expressions != null && expressions.Count > 0)
                                {
                                    dataTransmissionNormal.Filters.AddRange(expressions);
                                }
                            }
                        }
                        #endregion
                    }

                    // Field names are de-duplicated, because two indicators may read the same
                    // column while keeping separate ColumnNOs.
                    List<string> fields = new List<string>();
                    foreach (GridColumnUnit temp in gridColumnUnitList)
                    {
                        if (!fields.Contains(temp.FieldName))
                        {
                            fields.Add(temp.FieldName);
                        }
                    }
                    #endregion
                    // Fields are set only after both passes, so the list holds the key column, the
                    // bond columns and every indicator's resolved field name, each once.
                    dataTransmissionNormal.Fields = fields.ToArray();
                    gridBindingHash.GridColumnUnitList = gridColumnUnitList;
                    // The same hash object is shared by every GridBindingData this source is added
                    // to, so its column list must be complete before the dispatch below.
                    gridBindingHashList.Add(gridBindingHash);
                    //根据指标的类型，设置相应的字典数据。
                    foreach (IndicateRequestType indUnit in indUnitList)
                    {
                        // Routing checks the flags in this order: function, index-form, static,
                        // then normal. An indicator that is both index-form and static is sent
                        // only through QueryRisk. A source can still reach several groups, for
                        // example static and normal, when its indicators differ.
                        if (indUnit.IsCallFunc)
                        {
                            continue;
                        }
                        else if (indUnit.IsCallIndex)
                        {
                            // Repeated index-form indicators in one source assign the same key, so
                            // only one risk request is sent per source.
                            GridBindingData indexGbd = new GridBindingData();
                            indexGbd.GridBindingHashList = new List<GridBindingHash>();
                            indexGbd.GridBindingHashList.Add(gridBindingHash);
                            dtDefineList[dataTransmissionNormal] = indexGbd;
                        }
                        else if (indUnit.IsStatic)
                        {
                            // Same keying as above: one static request per source, carrying the
                            // StatisticsEngName set in the first pass.
                            GridBindingData staticGbd = new GridBindingData();
                            staticGbd.GridBindingHashList = new List<GridBindingHash>();
                            staticGbd.GridBindingHashList.Add(gridBindingHash);
                            dtStaticList[dataTransmissionNormal] = staticGbd;
                        }
                        else
                        {
                            //处理普通数据源的请求。
                            if (!isMiddleTableBigColumn)
                            {
                                // Normal sources share one handler and one request id; the hash
                                // list tells the merge which result table belongs to which grid.
                                gbdNormal.GridBindingHashList.Add(gridBindingHash);
                                // This runs once per normal indicator, so the same query object
                                // can appear several times in dtNormalList. The loop after the
                                // sources collapses those entries by table name.
                                dtNormalList.Add(dataTransmissionNormal);
                            }
                            else
                            {
                                List<DataTransmission> normalList = new List<DataTransmission>();
                                normalList.Add(dataTransmissionNormal);

                                GridBindingData dataPool = new GridBindingData();
                                dataPool.GridBindingHashList = new List<GridBindingHash>();
                                dataPool.GridBindingHashList.Add(gridBindingHash);

                                int rid = -1;
                                // On this path each source gets its own handler, carrying the
                                // bigColName map.
                                IndexDataHandler dataHandler = CreateIndexDataHandler(dataPool, bigColName, indexCallBack, ref rid);
                                dataHandler.GetAll = getAll;
                                dataHandler.Query(normalList);
                                requestIDList.Add(rid);
                            }
                        }
                    }

                }
                // All normal sources go through one handler and one QueryNormal call, so they
                // share one request id. The merge then walks gbdNormal's hash list to match each
                // result table to its source.
                if (dtNormalList.Count > 0)
                {
                    int requestID = -1;
                    // The id is drawn from the counter here, before it is known whether
                    // QueryNormal will be called, so a request that is then skipped still uses up
                    // a number.
                    IndexDataHandler dataHandler = CreateIndexDataHandler(gbdNormal, null, indexCallBack, ref requestID);
                    dataHandler.GetAll = getAll;

                    Dictionary<string, List<WrapIndicatorParam4FucCall>> tableIndicatorDic = new Dictionary<string, List<WrapIndicatorParam4FucCall>>();
                    foreach (DataTransmission dtTrans in dtNormalList)
                    {
                        List<WrapIndicatorParam4FucCall> temp01 = new List<WrapIndicatorParam4FucCall>();
                        // Only tables that recorded non-function indicators contribute. When the
                        // map ends up empty, no normal request is sent and its id is not recorded.
                        if (dtTableStaticDic.TryGetValue(dtTrans.DataTableName, out temp01))
                        {
                            // A table name repeats when a source had several normal indicators.
                            // The list found is the same instance already stored, so Contains
                            // finds every entry and nothing is added twice.
                            if (tableIndicatorDic.ContainsKey(dtTrans.DataTableName))
                            {
                                List<WrapIndicatorParam4FucCall> temp02 = tableIndicatorDic[dtTrans.DataTableName];
                                foreach (WrapIndicatorParam4FucCall param4fuc in temp01)
                                {
                                    // Entries are appended without duplicates when the same table
                                    // name appears twice in the list.
                                    if (!temp02.Contains(param4fuc))
                                    {
                                        temp02.Add(param4fuc);
                                    }
                                }
                                tableIndicatorDic[dtTrans.DataTableName] = temp02;
                            }
                            else
                            {
                                tableIndicatorDic.Add(dtTrans.DataTableName, temp01);
                            }

                        }

                    }
                    if (tableIndicatorDic.Count > 0)
                    {
                        dataHandler.QueryNormal(tableIndicatorDic, indexType);
                        requestIDList.Add(requestID);
                    }

                }

                // Each static query gets its own handler and id. QueryStatics receives the query
                // object, whose StatisticsEngName was set in the first pass.
                if (dtStaticList.Count > 0)
                {
                    object[] objs = new object[2] { dtStaticList, indexCallBack };
                    foreach (DataTransmission dataTran in dtStaticList.Keys)
                    {

                        GridBindingData gdbNormal = dtStaticList[dataTran];
                        int requestID = -1;
                        IndexDataHandler dataHandler = CreateIndexDataHandler(gdbNormal, null, indexCallBack, ref requestID);
                        dataHandler.GetAll = getAll;
                        dataHandler.QueryStatics(dataTran);
                        requestIDList.Add(requestID);
                    }
                }

                // Index-form queries also get one handler each. The query object carries the
                // Arguments list copied from the first index-form indicator of the source.
                if (dtDefineList.Count > 0)
                {
                    foreach (DataTransmission dataTran in dtDefineList.Keys)
                    {
                        GridBindingData gdbFunc = dtDefineList[dataTran];
                        int requestID = -1;
                        IndexDataHandler dataHandler = CreateIndexDataHandler(gdbFunc, null, indexCallBack, ref requestID);
                        dataHandler.GetAll = getAll;
                        dataHandler.QueryRisk(dataTran);
                        requestIDList.Add(requestID);
                    }
                }

                // Function requests are sent last, one per source, each with its own handler and
                // id.
                if (dtFuncList.Count > 0)
                {
                    foreach (DataTransmission dataTran in dtFuncList.Keys)
                    {
                        List<WrapIndicatorParam4FucCall> param4fuc = new List<WrapIndicatorParam4FucCall>();
                        // A table with no recorded function parameters leaves param4fuc null, as
                        // TryGetValue sets it.
                        dtFuncIndicatorDic.TryGetValue(dataTran.DataTableName, out param4fuc);
                        GridBindingData gdbFunc = dtFuncList[dataTran];
                        // Function results are matched on the full code. With FullMatched set to
                        // 1, the merge does not strip the ".suffix" from codes.
                        gdbFunc.FullMatched = 1;
                        int requestID = -1;
                        IndexDataHandler dataHandler = CreateIndexDataHandler(gdbFunc, null, indexCallBack, ref requestID);
                        dataHandler.GetAll = getAll;
                        // This overload passes the caller's secucode through to QueryFunc for
                        // every function source.
                        dataHandler.QueryFunc(dataTran, param4fuc, indexType, secucode);
                        requestIDList.Add(requestID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Both log calls carry the same message and stack trace, one at Info and one at
                // Error scope. The caller gets no exception and sees only the ids added before the
                // failure.
                LogWriter.Write("***客户端***\r\n", ex.Message + "\r\n" + ex.StackTrace, LogScope.Info);
                LogWriter.Write("GetIndexData", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Error);
            }
        }

        /// <summary>
        /// 主题表格的读数据
        /// </summary>
        /// <param name="para">参数</param>
        public static void GetIndexData(List<DataTransPara> DataTransParaList, IndexDataCallBack indexCallBack, EnumIndicatorCategory indexType, bool getAll, ref List<int> requestIDList)
        {
            //将在GetIndex方法的try中new，出现异常时无法立即清除。
            GridBindingData gbdNormal = new GridBindingData();
            // gbdNormal gathers hashes from all normal sources and is handed to a handler only
            // after the loop, once every source has been seen.
            gbdNormal.GridBindingHashList = new List<GridBindingHash>();

            //普通请求的查询对象。
            List<DataTransmission> dtNormalList = new List<DataTransmission>();

            //风险指标的查询对象。
            Dictionary<DataTransmission, GridBindingData> dtDefineList = new Dictionary<DataTransmission, GridBindingData>();
            //计算函数的查询对象。
            Dictionary<DataTransmission, GridBindingData> dtFuncList = new Dictionary<DataTransmission, GridBindingData>();
            //计算函数指标参数类的集合
            Dictionary<string, List<WrapIndicatorParam4FucCall>> dtFuncIndicatorDic = new Dictionary<string, List<WrapIndicatorParam4FucCall>>();

            //静态指标的查询对象。
            Dictionary<DataTransmission, GridBindingData> dtStaticList = new Dictionary<DataTransmission, GridBindingData>();
            //普通数据源指标参数类的集合
            Dictionary<string, List<WrapIndicatorParam4FucCall>> dtTableStaticDic = new Dictionary<string, List<WrapIndicatorParam4FucCall>>();

            // The body mirrors the secucode overload with these differences:
            // dicTalbeNameIndicatorNo is not filled, custom ids are recorded even when they stay
            // -1, SNAME and BONDCODE indicators add columns of their own, and function queries
            // receive a null security code.
            try
            {
                string indexField = "SECURITYCODE";
                if (indexType == EnumIndicatorCategory.BOND)
                {
                    indexField = "BONDCODE";
                }
                List<GridBindingHash> gridBindingHashList = new List<GridBindingHash>();
                // A source that passes the bond valuation check and is not in the custom list goes
                // through query building below.
                foreach (DataTransPara data in DataTransParaList)
                {

                    if (data.DataSourceEngName.Equals("BND_ZHONGZHAI_GUZHI_ZHIBIAO") && indexType == EnumIndicatorCategory.BOND && !Authentication.IsDebtMember)
                    {
                        continue;
                    }
                    string dataEngSourceName = data.DataSourceEngName;
                    lock (CustomIndexsIdentifier)
                    {
                        // A custom source builds no query at all. Each of its indicators is
                        // searched through a CustomIndexHandle that reports to the same
                        // indexCallBack as the generic requests.
                        if (CustomIndexsIdentifier.Contains(dataEngSourceName))
                        {
                            foreach (Indicator item in data.IndicatorList)
                            {
                                CustomIndexHandle customhandle = new CustomIndexHandle(indexCallBack, getAll);
                                int requestID = -1;
                                customhandle.SearchAllIndexs(item, ref requestID);
                                // The id is recorded even when it is still -1.
                                requestIDList.Add(requestID);
                            }
                            continue;
                        }
                    }
                    //一个表格数据表的网格控件的数据列
                    GridBindingHash gridBindingHash = new GridBindingHash();
                    // DataSource and MaxResult are fixed per source. The indicators only add
                    // fields, filters, Arguments and StatisticsEngName to this object.
                    DataTransmission dataTransmissionNormal = new DataTransmission();
                    dataTransmissionNormal.Filters = new List<Expression>();
                    dataTransmissionNormal.DataSource = data.DataSourceEngName;
                    dataTransmissionNormal.MaxResult = int.MaxValue;
                    //创建前台报表表格数据表名称，作为该数据表的Key值。
                    string rptDataTable = (GUIDHelper.Instance.GetGuid()).ToString();
                    gridBindingHash.DataTableName = rptDataTable;
                    dataTransmissionNormal.DataTableName = rptDataTable;
                    //设置网格控件的第一列
                    List<GridColumnUnit> gridColumnUnitList = new List<GridColumnUnit>();
                    GridColumnUnit firstColumnUnit = new GridColumnUnit();
                    firstColumnUnit.ColumnNO = indexField;
                    firstColumnUnit.FieldName = indexField;
                    gridColumnUnitList.Add(firstColumnUnit);
                    if (indexType == EnumIndicatorCategory.BOND)
                    {
                        string transCode = "TEXCH";
                        GridColumnUnit texchColumnUnit = new GridColumnUnit();
                        texchColumnUnit.ColumnNO = transCode;
                        texchColumnUnit.FieldName = transCode;
                        gridColumnUnitList.Add(texchColumnUnit);
                        string securityShortName = "SNAME";
                        GridColumnUnit snameColumnUnit = new GridColumnUnit();
                        snameColumnUnit.ColumnNO = securityShortName;
                        snameColumnUnit.FieldName = securityShortName;
                        gridColumnUnitList.Add(snameColumnUnit);

                    }
                    //定义一个DataTable列与指标表示的对应关系的集合(带括号的列名,指标)
                    Dictionary<Indicator, string> dicIndXDataTableName = new Dictionary<Indicator, string>();

                    //百分比比例的字典
                    Dictionary<Indicator, decimal> dicIndProportion = new Dictionary<Indicator, decimal>();

                    //对指标分类，区分普通，静态，计算函数和风险指标的对象
                    List<IndicateRequestType> indUnitList = new List<IndicateRequestType>();

                    //判断当前数量源下的指标是否处于中间表格中间
                    bool isMiddleTableBigColumn = false;
                    // No table-to-indicator entries are written in this overload, so
                    // MergeIndexDataForBlockDuiBi finds no entry for the table names requested
                    // through it.
                    foreach (Indicator indicatorData in data.IndicatorList)
                    {
                        #region 循环指标
                        //是否是静态数据
                        bool isStatic = false;
                        //该指标是否需要调用函数
                        bool isCallFunc = false;
                        bool isCallIndex = false;
                        if (indicatorData.IndicatorType.Trim().Equals("1")) // 自定义指标的英文名称的获取
                        {
                            indicatorData.FieldName = indicatorData.EngName;
                            if (string.IsNullOrEmpty(indicatorData.FieldName))
                            {
                                indicatorData.FieldName = indicatorData.IndicatorPYName;
                            }
                        }
                        //处理普通数据源和静态数据源
                        if (indicatorData.DefineIndicator == null)
                        {
                            //一个表格数据表只能有一个静态名称、需要进行相应的修改
                            if (dataTransmissionNormal.StatisticsEngName == null || dataTransmissionNormal.StatisticsEngName.Length == 0)
                            {
                                // Once StatisticsEngName is set, later indicators cannot change
                                // it, so a source with two different static names sends only the
                                // first.
                                if (indicatorData.StaticName != null && indicatorData.StaticName.Length > 0)
                                {
                                    dataTransmissionNormal.StatisticsEngName = indicatorData.StaticName;
                                    if (!isStatic)
                                    {
                                        isStatic = true;
                                    }

                                }
                            }

                            if (indicatorData.IndicatorType != null && indicatorData.IndicatorType.Equals("1"))
                            {
                                isCallFunc = true;
                            }
                            List<ObjectParamter> funcParaList = new List<ObjectParamter>();
                            if (indicatorData.ParaMeters != null && indicatorData.ParaMeters.Length > 0)
                            {
                                funcParaList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicatorData.ParaMeters);
                                foreach (ObjectParamter param in funcParaList)
                                {
                                    string paramType = param.Type;
                                    bool isDropDownSet = CreateParameter.IsDropDownSet(paramType);
                                    if (!isCallIndex)
                                    {
                                        isCallIndex = CreateParameter.IsIndexFormType(paramType);
                                        if (isCallIndex && dataTransmissionNormal.Arguments == null)
                                        {
                                            dataTransmissionNormal.Arguments = funcParaList;
                                        }
                                    }
                                    if (paramType == "261")
                                    {
                                        //处理百分比显示的指标。（后台还要特殊处理大小顺序）
                                        dicIndProportion[indicatorData] = UnitDataHandle.GetUnitProportion(param.DefaultValue.ToString());
                                    }
                                    else if (paramType == "202") // 动态命名指标处理
                                    {
                                        dicIndXDataTableName[indicatorData] = param.DefaultValue.ToString();
                                    }
                                    else if (isDropDownSet && param.Type != "279")
                                    {
                                        // A malformed option list throws here, and the outer catch
                                        // ends the whole call, so later sources and all group
                                        // requests are skipped.
                                        List<NameValue> nameValueList = JSONHelper.DeserializeObject<List<NameValue>>(param.DefaultValue.ToString());
                                        if (nameValueList != null && nameValueList.Count > 0)
                                        {
                                            for (int i = 0; i < nameValueList.Count; i++)
                                            {
                                                if (nameValueList[i].Selected == true)
                                                {
                                                    string suffix = nameValueList[i].Value;
                                                    dicIndXDataTableName[indicatorData] = string.Format("{0}{1}", indicatorData.FieldName, suffix);
                                                    break;
                                                }
                                            }

                                        }

                                    }
                                }
                            }
                            // A function indicator may also carry the index-form flag. The
                            // dispatch loop checks the function flag first, so such an indicator
                            // never reaches QueryRisk.
                            if (isCallFunc)
                            {
                                WrapIndicatorParam4FucCall wrapParams = new WrapIndicatorParam4FucCall(indicatorData, funcParaList);
                                DataTransmission clonedataTransmissionFunc = (DataTransmission)DeepClone(dataTransmissionNormal);
                                clonedataTransmissionFunc.DataTableName = rptDataTable;
                                if (!dtFuncIndicatorDic.ContainsKey(dataTransmissionNormal.DataTableName))
                                {
                                    dtFuncIndicatorDic.Add(dataTransmissionNormal.DataTableName, new List<WrapIndicatorParam4FucCall>());
                                }
                                dtFuncIndicatorDic[dataTransmissionNormal.DataTableName].Add(wrapParams);
                                GridBindingData gbdFunc = new GridBindingData();
                                gbdFunc.GridBindingHashList = new List<GridBindingHash>();
                                gbdFunc.GridBindingHashList.Add(gridBindingHash);

                                // Keyed by the query object as in the other overload. The value's
                                // single hash is this source's hash.
                                dtFuncList[dataTransmissionNormal] = gbdFunc;
                            }
                            else
                            {
                                WrapIndicatorParam4FucCall wrapParams = new WrapIndicatorParam4FucCall(indicatorData, funcParaList);
                                if (!dtTableStaticDic.ContainsKey(dataTransmissionNormal.DataTableName))
                                {
                                    dtTableStaticDic.Add(dataTransmissionNormal.DataTableName, new List<WrapIndicatorParam4FucCall>());
                                }
                                dtTableStaticDic[dataTransmissionNormal.DataTableName].Add(wrapParams);
                            }
                            // The indicator's flags are fixed here. The dispatch loop below reads
                            // them after the column list is complete.
                            indUnitList.Add(new IndicateRequestType(indicatorData, isCallIndex, isCallFunc, isStatic));
                        }
                        #endregion
                    }
                    //设置对象执行查询前的数据表名称、否则出现MS SQL SERVER语法错误
                    dataTransmissionNormal.DataTableName = rptDataTable;

                    Dictionary<string, string> bigColName = new Dictionary<string, string>();
                    Dictionary<string, List<Indicator>> indexDicByName = new Dictionary<string, List<Indicator>>();
                    #region 循环数据源下的指标
                    // By now dicIndProportion and dicIndXDataTableName hold entries for every
                    // indicator of the source that has such parameters.
                    foreach (Indicator indicatorData in data.IndicatorList)
                    {
                        if (indicatorData.DefineIndicator != null)
                        {
                            continue;
                        }
                        GridColumnUnit item = new GridColumnUnit();
                        item.ColumnNO = indicatorData.NO;
                        //获取当前指标的转换比例
                        if (dicIndProportion.ContainsKey(indicatorData))
                        {
                            item.Proportion = dicIndProportion[indicatorData];
                        }
                        //工作台指标集会有这样的指标出现
                        if (isMiddleTableBigColumn)
                        {
                            item.FieldName = indicatorData.DataSourceEngName + "$" + indicatorData.FieldName;
                            bigColName[item.FieldName] = indicatorData.FieldName;
                        }
                        else if (dicIndXDataTableName.ContainsKey(indicatorData))
                        {
                            item.FieldName = dicIndXDataTableName[indicatorData];
                        }
                        else
                        {
                            // Without a naming parameter, the column reads the indicator's
                            // FieldName, which for IndicatorType 1 was replaced by EngName or
                            // IndicatorPYName in the first pass.
                            item.FieldName = indicatorData.FieldName;
                        }
                        // Unlike the other overload, every indicator adds its own column here,
                        // including SNAME and BONDCODE.
                        gridColumnUnitList.Add(item);
                        #region 添加参数
                        if (indicatorData.ParaMeters != null && indicatorData.ParaMeters.Length > 0)
                        {
                            if (isMiddleTableBigColumn)
                            {
                                //需要区分每个指标查询的表名称，确保两个同指标时查询的结果可以处理为不同的列相应两个指标。									
                                List<Expression> expressions = GetExpress(indicatorData.ParaMeters, indexType, dataEngSourceName);
                                if (expressions != null && expressions.Count > 0)
                                {
                                    dataTransmissionNormal.Filters.AddRange(expressions);
                                }
                            }
                            else
                            {
                                List<Expression> expressions = GetExpress(indicatorData.ParaMeters, indexType);
                                if (expressions != null && expressions.Count > 0)
                                {
                                    dataTransmissionNormal.Filters.AddRange(expressions);
                                }
                            }
                        }
                        #endregion
                    }

                    // In this overload, a bond grid with an SNAME indicator holds two units with
                    // FieldName SNAME: the key column and the indicator's own. The field list
                    // keeps SNAME once, and MergeIndexData writes the returned SNAME into both
                    // copy-table columns.
                    List<string> fields = new List<string>();
                    foreach (GridColumnUnit temp in gridColumnUnitList)
                    {
                        if (!fields.Contains(temp.FieldName))
                        {
                            fields.Add(temp.FieldName);
                        }
                    }
                    #endregion
                    // The de-duplicated list becomes the query's Fields, while the column units
                    // keep their duplicates, so each unit still maps to its own ColumnNO.
                    dataTransmissionNormal.Fields = fields.ToArray();
                    gridBindingHash.GridColumnUnitList = gridColumnUnitList;
                    gridBindingHashList.Add(gridBindingHash);
                    //根据指标的类型，设置相应的字典数据。
                    foreach (IndicateRequestType indUnit in indUnitList)
                    {
                        // Function indicators are skipped here because dtFuncList already holds
                        // their source.
                        if (indUnit.IsCallFunc)
                        {
                            continue;
                        }
                        else if (indUnit.IsCallIndex)
                        {
                            GridBindingData indexGbd = new GridBindingData();
                            indexGbd.GridBindingHashList = new List<GridBindingHash>();
                            indexGbd.GridBindingHashList.Add(gridBindingHash);
                            dtDefineList[dataTransmissionNormal] = indexGbd;
                        }
                        else if (indUnit.IsStatic)
                        {
                            GridBindingData staticGbd = new GridBindingData();
                            staticGbd.GridBindingHashList = new List<GridBindingHash>();
                            staticGbd.GridBindingHashList.Add(gridBindingHash);
                            dtStaticList[dataTransmissionNormal] = staticGbd;
                        }
                        else
                        {
                            //处理普通数据源的请求。
                            if (!isMiddleTableBigColumn)
                            {
                                // gbdNormal is shared by every normal source, so its hash list is
                                // what ties each source's GUID table to that source's columns
                                // during the merge.
                                gbdNormal.GridBindingHashList.Add(gridBindingHash);
                                dtNormalList.Add(dataTransmissionNormal);
                            }
                            else
                            {
                                List<DataTransmission> normalList = new List<DataTransmission>();
                                normalList.Add(dataTransmissionNormal);

                                GridBindingData dataPool = new GridBindingData();
                                dataPool.GridBindingHashList = new List<GridBindingHash>();
                                dataPool.GridBindingHashList.Add(gridBindingHash);

                                int rid = -1;
                                // Each source on this path gets its own id, recorded as soon as
                                // Query is called, before any of the grouped requests below.
                                IndexDataHandler dataHandler = CreateIndexDataHandler(dataPool, bigColName, indexCallBack, ref rid);
                                dataHandler.GetAll = getAll;
                                dataHandler.Query(normalList);
                                requestIDList.Add(rid);
                            }
                        }
                    }

                }
                // Sent only after every source has been processed, so one request covers all
                // normal sources of the call.
                if (dtNormalList.Count > 0)
                {
                    int requestID = -1;
                    IndexDataHandler dataHandler = CreateIndexDataHandler(gbdNormal, null, indexCallBack, ref requestID);
                    dataHandler.GetAll = getAll;

                    Dictionary<string, List<WrapIndicatorParam4FucCall>> tableIndicatorDic = new Dictionary<string, List<WrapIndicatorParam4FucCall>>();
                    foreach (DataTransmission dtTrans in dtNormalList)
                    {
                        List<WrapIndicatorParam4FucCall> temp01 = new List<WrapIndicatorParam4FucCall>();
                        // Each normal source contributes its own GUID key, which lists that
                        // source's non-function indicators with their parsed parameters.
                        if (dtTableStaticDic.TryGetValue(dtTrans.DataTableName, out temp01))
                        {
                            if (tableIndicatorDic.ContainsKey(dtTrans.DataTableName))
                            {
                                List<WrapIndicatorParam4FucCall> temp02 = tableIndicatorDic[dtTrans.DataTableName];
                                foreach (WrapIndicatorParam4FucCall param4fuc in temp01)
                                {
                                    if (!temp02.Contains(param4fuc))
                                    {
                                        temp02.Add(param4fuc);
                                    }
                                }
                                tableIndicatorDic[dtTrans.DataTableName] = temp02;
                            }
                            else
                            {
                                tableIndicatorDic.Add(dtTrans.DataTableName, temp01);
                            }

                        }

                    }
                    if (tableIndicatorDic.Count > 0)
                    {
                        dataHandler.QueryNormal(tableIndicatorDic, indexType);
                        requestIDList.Add(requestID);
                    }

                }

                // One handler per static source. Its GridBindingData holds only that source's
                // hash.
                if (dtStaticList.Count > 0)
                {
                    object[] objs = new object[2] { dtStaticList, indexCallBack };
                    foreach (DataTransmission dataTran in dtStaticList.Keys)
                    {

                        GridBindingData gdbNormal = dtStaticList[dataTran];
                        int requestID = -1;
                        IndexDataHandler dataHandler = CreateIndexDataHandler(gdbNormal, null, indexCallBack, ref requestID);
                        dataHandler.GetAll = getAll;
                        dataHandler.QueryStatics(dataTran);
                        requestIDList.Add(requestID);
                    }
                }

                // One handler per index-form source, sent with QueryRisk.
                if (dtDefineList.Count > 0)
                {
                    foreach (DataTransmission dataTran in dtDefineList.Keys)
                    {
                        GridBindingData gdbFunc = dtDefineList[dataTran];
                        int requestID = -1;
                        IndexDataHandler dataHandler = CreateIndexDataHandler(gdbFunc, null, indexCallBack, ref requestID);
                        dataHandler.GetAll = getAll;
                        dataHandler.QueryRisk(dataTran);
                        requestIDList.Add(requestID);
                    }
                }

                // Each function source gets its own handler and id, after all other groups have
                // been sent.
                if (dtFuncList.Count > 0)
                {
                    foreach (DataTransmission dataTran in dtFuncList.Keys)
                    {
                        List<WrapIndicatorParam4FucCall> param4fuc = new List<WrapIndicatorParam4FucCall>();
                        dtFuncIndicatorDic.TryGetValue(dataTran.DataTableName, out param4fuc);
                        GridBindingData gdbFunc = dtFuncList[dataTran];
                        gdbFunc.FullMatched = 1;
                        int requestID = -1;
                        IndexDataHandler dataHandler = CreateIndexDataHandler(gdbFunc, null, indexCallBack, ref requestID);
                        dataHandler.GetAll = getAll;
                        string returnSecuCode = null;
                        // A null security code is passed to the function query.
                        dataHandler.QueryFunc(dataTran, param4fuc, indexType, returnSecuCode);
                        requestIDList.Add(requestID);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("***客户端***\r\n", ex.Message + "\r\n" + ex.StackTrace, LogScope.Info);
                LogWriter.Write("GetIndexData", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Error);
            }
        }

        /// <summary>
        /// Round-trips the object through BinaryFormatter in memory. The result shares no
        /// references with the input. The type must be marked serializable.
        /// </summary>
        public static object DeepClone(object target)
        {
            // The whole object graph reachable from target is written into memory, so the cost
            // grows with the size of that graph.
            MemoryStream tempStream = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Serialize(tempStream, target);
            // Rewinding is required: after Serialize, the position is at the end of the stream,
            // and Deserialize reads from the current position.
            tempStream.Seek(0, SeekOrigin.Begin);
            // Deserialize rebuilds new instances from the bytes and returns them as object.
            // Callers cast the result to the type they passed in.
            object result = bf.Deserialize(tempStream);
            tempStream.Close();
            return result;
        }

        /// <summary>
        /// 创建前台数据查询响应对象的公共方法。
        /// </summary>
        /// <param name="gbd">要查询的对象缓存</param>
        /// <param name="indexCallBack">参考回调对象</param>
        /// <returns></returns>
        public static IndexDataHandler CreateIndexDataHandler(GridBindingData gbd, Dictionary<string, string> bigColName, IndexDataCallBack indexCallBack, ref int requestID)
        {
            // Returns a handler that has not been sent. Callers then set GetAll and call one of
            // Query, QueryNormal, QueryStatics, QueryRisk or QueryFunc, which is the order used
            // throughout GetIndexData.
            IndexDataHandler dataHandler = new IndexDataHandler();
            // The handler keeps a reference to gbd, so the RequestID below is written onto the
            // caller's GridBindingData. Giving one gbd to two handlers would leave it with the
            // later id.
            dataHandler.Gbd = gbd;
            // Each read of RequestID consumes a number, so it is read once and then copied back
            // out.
            dataHandler.Gbd.RequestID = RequestID;
            // Null for every caller except the $-prefixed path in GetIndexData.
            dataHandler.BigColName = bigColName;
            dataHandler.IndexCallBack = indexCallBack;
            requestID = dataHandler.Gbd.RequestID;
            return dataHandler;
        }
        /// <summary>
        /// The increment has no lock, so concurrent callers on different threads can receive the
        /// same id.
        /// </summary>
        public static int RequestID
        {
            get
            {
                // Post-increment: the first read returns 0 and leaves 1. Nothing in this class
                // resets the counter, so ids keep rising for the life of the process. In the
                // default unchecked context the counter wraps from int.MaxValue to int.MinValue.
                return requestID++;
            }
        }
        /// <summary>
        /// Builds a string key from the parameter values instead of filters. Each handled parameter
        /// overwrites funcKey, so only the last one, plus the trailing date parts, survives. Any
        /// exception yields null.
        /// </summary>
        public static string GetExpressString(string jsonParameters, string sourceName)
        {
            try
            {
                // Starts empty, so a parameter list that sets no key part and has no end date
                // yields an empty string rather than null.
                string funcKey = string.Empty;
                // Dates are always resolved as STOCK here, whatever the caller's category.
                EnumIndicatorCategory categrory = EnumIndicatorCategory.STOCK;
                // Filled only as a side effect: GetEndTradingDate appends an end-date expression
                // to it, but the list is never returned.
                List<Expression> expressionList = new List<Expression>();
                string parametersStr = jsonParameters;
                // A null string is not caught by this check. Deserializing it then throws, and the
                // method returns null.
                if (parametersStr != "")
                {
                    ObjectParamter obpClosingDate = null;
                    ObjectParamter obpTradingDate = null;
                    List<ObjectParamter> paraList = JSONHelper.DeserializeObject<List<ObjectParamter>>(parametersStr);
                    foreach (ObjectParamter obj in paraList)
                    {
                        string type = obj.Type;
                        bool isDropDownSet = CreateParameter.IsDropDownSet(type);
                        // Drop-down parameters contribute nothing to the key, since
                        // GetDropDownSetExpression leaves the list unchanged and sets no text.
                        if (isDropDownSet)
                        {
                            GetDropDownSetExpression(expressionList, obj);
                        }
                        else
                        {
                            // For example, a list with a 100 parameter followed by a 115 parameter
                            // ends the loop with funcKey equal to the 115 value alone.
                            switch (type)
                            {
                                // The proportion parameter affects display only, never the key.
                                case "261": //比例
                                    continue;

                                case "100":
                                case "285":
                                    // GetReportDate returns DateTime.ToString() without a format,
                                    // so this part of the key follows the current culture and
                                    // includes a time of day.
                                    funcKey = GetReportDate(expressionList, obj);
                                    break;
                                case "115":
                                    // sourceName reaches GetReportType, which returns only the raw
                                    // value, so the key does not depend on the source.
                                    funcKey = GetReportType(expressionList, obj, sourceName);
                                    break;
                                case "118":
                                    funcKey = GetChangeDate(expressionList, obj);
                                    break;
                                case "121":
                                case "260":
                                case "264":
                                case "265":
                                case "266":
                                case "284":
                                    // GetTradingDate formats as yyyy-MM-dd and ignores the
                                    // category, so STOCK here has no effect on the text.
                                    funcKey = GetTradingDate(expressionList, obj, categrory);
                                    break;
                                case "101":
                                case "283":
                                    // Only the last 101 or 283 parameter is kept if several
                                    // appear, and likewise only the last 102 parameter below.
                                    obpTradingDate = obj;
                                    break;
                                case "102":
                                    obpClosingDate = obj;
                                    break;
                                case "119":
                                case "267":
                                case "272":
                                case "273":
                                    // GetClosingDate also yields yyyy-MM-dd text, with
                                    // DateTime.MinValue as text when the value is neither a date
                                    // nor the closing-date keyword.
                                    funcKey = GetClosingDate(expressionList, obj, categrory);
                                    break;
                                case "104":
                                case "123":
                                case "204":
                                case "299":
                                    // GetShrank returns the raw text, without the integer
                                    // conversion that GetShrankExpression applies.
                                    funcKey = GetShrank(expressionList, obj);
                                    break;
                                default:
                                    // Unknown types, including 202 and 310, fall here and use
                                    // their raw value, unlike GetExpress, which skips 202 and
                                    // handles 310 separately.
                                    funcKey = GetDefault(expressionList, obj);
                                    break;
                            }
                        }
                    }

                    // An end date is appended only when a 102 parameter exists. A start date needs
                    // both 101/283 and 102, because a relative start date is measured back from
                    // the end date.
                    if (obpClosingDate != null)
                    {
                        DateTime endTradingDate = GetEndTradingDate(expressionList, obpClosingDate, categrory);
                        // ToShortDateString follows the current culture, so the key text depends
                        // on the machine's regional settings.
                        funcKey = funcKey + endTradingDate.ToShortDateString() + ";";
                        if (obpTradingDate != null)
                        {
                            // Each date part ends with ';'. With a prior key Q and both dates
                            // present, the result is Q, the end-date text, ';', the start-date
                            // text and ';'.
                            string startTradingDate = GetStartTradingDate(expressionList, obpTradingDate, endTradingDate, categrory);
                            funcKey = funcKey + startTradingDate + ";";
                        }
                    }
                }

                // Null comes only from the catch below, so callers can tell a failed parse from an
                // empty key.
                return funcKey;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 获取过滤条件，双击工作台主题表格中的指标分析的时候需要用到，这里主要是添加 报告期日期和 报告期类型进去，截止日期和开始日期按照默认值处理
        /// </summary>
        /// <param name="jsonParameters"></param>
        /// <returns></returns>
        public static List<Expression> GetExpress(string jsonParameters, EnumIndicatorCategory indexType, string sourceName)
        {
            try
            {
                // Expressions are appended in parameter order, except that the start and end dates
                // are added after the loop, with the end date first.
                List<Expression> expressionList = new List<Expression>();
                string parametersStr = jsonParameters;
                // An empty string returns an empty list. GetIndexData calls this only when
                // ParaMeters is non-empty.
                if (parametersStr != "")
                {
                    ObjectParamter obpClosingDate = null;
                    ObjectParamter obpTradingDate = null;
                    List<ObjectParamter> paraList = JSONHelper.DeserializeObject<List<ObjectParamter>>(parametersStr);
                    foreach (ObjectParamter obj in paraList)
                    {
                        string type = obj.Type;
                        bool isDropDownSet = CreateParameter.IsDropDownSet(type);
                        if (isDropDownSet)
                        {
                            // Drop-down parameters add no filter here. GetIndexData turns the
                            // selected option into a column-name suffix instead.
                            GetDropDownSetExpression(expressionList, obj);
                        }
                        else
                        {
                            switch (type)
                            {
                                case "261": //比例
                                    continue;
                                // Type 202 names the result column and never filters.
                                case "202":
                                    continue;
                                case "100":
                                case "285":
                                    // Report date parameters compare, using the parameter's own
                                    // Sign, against a DateTime resolved from a keyword or a
                                    // literal date.
                                    GetReportDateExpression(expressionList, obj);
                                    break;
                                case "115":
                                    // Only this call differs from the two-argument overload: the
                                    // filter names its column as sourceName$parameter.
                                    GetReportTypeExpression(expressionList, obj, sourceName);
                                    break;
                                case "118":
                                    GetChangeDateExpression(expressionList, obj);
                                    break;
                                case "121":
                                case "260":
                                case "264":
                                case "265":
                                case "266":
                                case "284":
                                    // indexType is passed through, so the same parameter yields
                                    // equality on yyyy-MM-dd text for FUND, at-or-before for BOND
                                    // and FUTURE, a Description-dependent sign for STOCK, and
                                    // equality for the rest.
                                    GetTradingDateExpression(expressionList, obj, indexType);
                                    break;
                                case "101":
                                case "283":
                                    //开始日期、
                                    obpTradingDate = obj;
                                    break;
                                case "102":
                                    //截止日期
                                    obpClosingDate = obj;
                                    break;
                                case "119":
                                case "267":
                                case "272":
                                case "273":
                                    // FUND gets an equality filter on yyyy-MM-dd text. Every other
                                    // category gets at-or-before on a DateTime.
                                    GetClosingDateExpression(expressionList, obj, indexType);
                                    break;
                                case "310":
                                    // Type 310 always compares as yyyy-MM-dd text with equality,
                                    // whatever the category.
                                    GetStringClosingDateExpression(expressionList, obj, indexType);
                                    break;
                                case "104":
                                case "123":
                                case "204":
                                case "299":
                                    // These types must carry integer text, since
                                    // GetShrankExpression converts with Convert.ToInt32. Anything
                                    // else throws, and this method then returns null.
                                    GetShrankExpression(expressionList, obj);
                                    break;
                                default:
                                    // Other types compare their raw value with the parameter's
                                    // Sign, except type 312 ranges, which become Between.
                                    GetDefaultExpression(expressionList, obj);
                                    break;
                            }
                        }
                    }

                    // Start and end are resolved after the loop, whatever their order in the JSON,
                    // because the start date may be relative to the end date.
                    if (obpClosingDate != null)
                    {
                        // A 101 or 283 parameter without a 102 parameter adds no filter at all,
                        // because the start date is resolved only inside this block.
                        DateTime endTradingDate = GetEndTradingDateExpression(expressionList, obpClosingDate, indexType);
                        if (obpTradingDate != null)
                        {
                            GetStartTradingDateExpression(expressionList, obpTradingDate, endTradingDate, indexType);
                        }
                    }
                }

                return expressionList;
            }
            catch (Exception)
            {
                // Any exception from parsing or conversion discards the partial list, so callers
                // see null instead of some of the filters.
                return null;
            }
        }

        /// <summary>
        /// 获取过滤条件，双击工作台主题表格中的指标分析的时候需要用到，这里主要是添加 报告期日期和 报告期类型进去，截止日期和开始日期按照默认值处理
        /// </summary>
        /// <param name="jsonParameters"></param>
        /// <returns></returns>
        public static List<Expression> GetExpress(string jsonParameters, EnumIndicatorCategory indexType)
        {
            // Same dispatch as the three-argument overload, except that report type 115 filters on
            // the plain parameter name.
            try
            {
                List<Expression> expressionList = new List<Expression>();
                string parametersStr = jsonParameters;
                if (parametersStr != "")
                {
                    ObjectParamter obpClosingDate = null;
                    ObjectParamter obpTradingDate = null;
                    List<ObjectParamter> paraList = JSONHelper.DeserializeObject<List<ObjectParamter>>(parametersStr);
                    foreach (ObjectParamter obj in paraList)
                    {
                        string type = obj.Type;
                        bool isDropDownSet = CreateParameter.IsDropDownSet(type);
                        if (isDropDownSet)
                        {
                            GetDropDownSetExpression(expressionList, obj);
                        }
                        else
                        {
                            switch (type)
                            {
                                case "261": //比例
                                    continue;
                                case "202":
                                    continue;
                                case "100":
                                case "285":
                                    GetReportDateExpression(expressionList, obj);
                                    break;
                                case "115":
                                    GetReportTypeExpression(expressionList, obj);
                                    break;
                                case "118":
                                    GetChangeDateExpression(expressionList, obj);
                                    break;
                                case "121":
                                case "260":
                                case "264":
                                case "265":
                                case "266":
                                case "284":
                                    GetTradingDateExpression(expressionList, obj, indexType);
                                    break;
                                case "101":
                                case "283":
                                    obpTradingDate = obj;
                                    break;
                                case "102":
                                    obpClosingDate = obj;
                                    break;
                                case "119":
                                case "267":
                                case "272":
                                case "273":
                                    GetClosingDateExpression(expressionList, obj, indexType);
                                    break;
                                case "310":
                                    GetStringClosingDateExpression(expressionList, obj, indexType);
                                    break;
                                case "104":
                                case "123":
                                case "204":
                                case "299":
                                    GetShrankExpression(expressionList, obj);
                                    break;
                                default:
                                    GetDefaultExpression(expressionList, obj);
                                    break;
                            }
                        }
                    }

                    if (obpClosingDate != null)
                    {
                        DateTime endTradingDate = GetEndTradingDateExpression(expressionList, obpClosingDate, indexType);
                        if (obpTradingDate != null)
                        {
                            GetStartTradingDateExpression(expressionList, obpTradingDate, endTradingDate, indexType);
                        }
                    }
                }

                return expressionList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取开始日期Express
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        /// <param name="endDate"></param>
        public static DateTime GetStartTradingDateExpression(List<Expression> expressionList, ObjectParamter objectParameter, DateTime endDate, EnumIndicatorCategory indexType)
        {
            // DefaultValue must not be null, since ToString is called on it. GetExpress's catch
            // turns that failure into a null filter list.
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propertyName = objectParameter.Name;
            // When TryParse fails, outDateTime is reset to its default; the fallback below
            // supplies the real value.
            DateTime outDateTime = DateTime.Now;
            bool success = DateTime.TryParse(defaultValue, out outDateTime);
            object funcValue = null;
            if (success)
            {
                funcValue = outDateTime;
            }
            else
            {
                // Text that is not a date is passed whole as a TimeParameter method name. On any
                // failure, GetReportDefaultData returns DateTime.Now.
                funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", defaultValue);
            }
            // TimeParameter.GetTimeSpan is given today and the resolved date, and
            // TimeParameter.GetDateTime applies the resulting span to endDate rather than to
            // today.
            if (TimeParameter.IsRelativeDate(defaultValue))  //取值为相对时间的解析为日期形式
            {
                TimeSpan ts = TimeParameter.GetTimeSpan(DateTime.Today, Convert.ToDateTime(funcValue));
                funcValue = TimeParameter.GetDateTime(endDate, ts);
            }
            Expression express;
            // The DateTime filter is built first and then replaced for FUND and BOND, so those two
            // categories compare text while the others compare a DateTime.
            express = GetExpressionBySign(propertyName, funcValue, objectParameter.Sign);
            // Fund and bond sources take the date as "yyyy-MM-dd" text, not as a DateTime.
            if (indexType == EnumIndicatorCategory.FUND || indexType == EnumIndicatorCategory.BOND)
            {
                express = GetExpressionBySign(propertyName, Convert.ToDateTime(funcValue).ToString("yyyy-MM-dd"), objectParameter.Sign);
            }
            expressionList.Add(express);
            // The resolved start date is returned, but GetExpress does not use it.
            return Convert.ToDateTime(funcValue);
        }
        /// <summary>
        /// Same resolution as GetStartTradingDateExpression, but it returns the date as text for
        /// GetExpressString. The filter list is not touched, and the format follows the current
        /// culture.
        /// </summary>
        public static string GetStartTradingDate(List<Expression> expressionList, ObjectParamter objectParameter, DateTime endDate, EnumIndicatorCategory indexType)
        {
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propertyName = objectParameter.Name;
            DateTime outDateTime = DateTime.Now;
            bool success = DateTime.TryParse(defaultValue, out outDateTime);
            object funcValue = null;
            if (success)
            {
                funcValue = outDateTime;
            }
            else
            {
                funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", defaultValue);
            }
            if (TimeParameter.IsRelativeDate(defaultValue))  //取值为相对时间的解析为日期形式
            {
                TimeSpan ts = TimeParameter.GetTimeSpan(DateTime.Today, Convert.ToDateTime(funcValue));
                funcValue = TimeParameter.GetDateTime(endDate, ts);
            }
            return funcValue.ToString();
        }
        /// <summary>
        /// 获取截止日期Express
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static DateTime GetEndTradingDateExpression(List<Expression> expressionList, ObjectParamter objectParameter, EnumIndicatorCategory indexType)
        {
            // The end date gets no relative adjustment: a date string is used as is, and anything
            // else is treated as a TimeParameter method name.
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propertyName = objectParameter.Name;
            DateTime outDateTime = DateTime.Now;
            bool success = DateTime.TryParse(defaultValue, out outDateTime);
            object funcValue = null;
            if (success)
            {
                funcValue = outDateTime;

            }
            else
            {
                funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", defaultValue);

            }
            // The filter uses the parameter's Sign. FUND and BOND swap the DateTime value for
            // yyyy-MM-dd text below.
            Expression express = GetExpressionBySign(propertyName, funcValue, objectParameter.Sign);
            if (indexType == EnumIndicatorCategory.BOND || indexType == EnumIndicatorCategory.FUND)
            {
                express = GetExpressionBySign(propertyName, Convert.ToDateTime(funcValue).ToString("yyyy-MM-dd"), objectParameter.Sign);
            }
            expressionList.Add(express);
            // The returned DateTime is the base that GetStartTradingDateExpression uses for
            // relative start dates.
            return Convert.ToDateTime(funcValue);
        }
        /// <summary>
        /// 获取截止日期
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        /// <param name="indexType"></param>
        /// <returns></returns>
        public static DateTime GetEndTradingDate(List<Expression> expressionList, ObjectParamter objectParameter, EnumIndicatorCategory indexType)
        {
            // The body matches GetEndTradingDateExpression, including the append to
            // expressionList. GetExpressString uses only the returned date.
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propertyName = objectParameter.Name;
            DateTime outDateTime = DateTime.Now;
            bool success = DateTime.TryParse(defaultValue, out outDateTime);
            object funcValue = null;
            if (success)
            {
                funcValue = outDateTime;

            }
            else
            {
                funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", defaultValue);

            }
            Expression express = GetExpressionBySign(propertyName, funcValue, objectParameter.Sign);
            if (indexType == EnumIndicatorCategory.BOND || indexType == EnumIndicatorCategory.FUND)
            {
                express = GetExpressionBySign(propertyName, Convert.ToDateTime(funcValue).ToString("yyyy-MM-dd"), objectParameter.Sign);
            }
            expressionList.Add(express);
            return Convert.ToDateTime(funcValue);
        }
        /// <summary>
        /// 幅度Express
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetShrankExpression(List<Expression> expressionList, ObjectParamter objectParameter)
        {
            // Always an equality filter; the parameter's Sign is not applied here.
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propertyName = objectParameter.Name;
            // The value must be an integer string, or Convert throws and the caller returns null.
            expressionList.Add(Expression.Eq(propertyName, Convert.ToInt32(defaultValue)));
        }
        /// <summary>
        /// 幅度
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static string GetShrank(List<Expression> expressionList, ObjectParamter objectParameter)
        {
            // Key-only variant: it returns the raw value and adds no filter.
            return objectParameter.DefaultValue.ToString();
        }
        /// <summary>
        /// 变更日期Express
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetChangeDateExpression(List<Expression> expressionList, ObjectParamter objectParameter)
        {
            // Change dates use equality on a DateTime regardless of Sign, and they accept only a
            // literal date, not a TimeParameter method name.
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propertyName = objectParameter.Name;
            // The value must parse as a date, or Convert throws.
            expressionList.Add(Expression.Eq(propertyName, Convert.ToDateTime(defaultValue)));
        }

        /// <summary>
        /// 变更日期
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static string GetChangeDate(List<Expression> expressionList, ObjectParamter objectParameter)
        {
            // Key variant: the raw text is returned without any date parsing.
            return objectParameter.DefaultValue.ToString();
        }

        /// <summary>
        /// 交易日期Express
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetTradingDateExpression(List<Expression> expressionList, ObjectParamter objectParameter, EnumIndicatorCategory indexType)
        {
            // Only the first comma-separated part is used; for example, the value "A,B" is
            // resolved from "A". A value with no non-empty part leaves the array empty, the
            // indexing throws, and GetExpress returns null.
            string defaultValue = objectParameter.DefaultValue.ToString();
            string[] defaultValues = defaultValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            string strDefaultValue = defaultValues[0];
            DateTime funcValue = DateTime.Now;
            bool success = DateTime.TryParse(strDefaultValue, out funcValue);
            object dateFuncValue = null;
            if (success)
            {
                dateFuncValue = funcValue;

            }
            else
            {
                // Non-date text is used whole as a TimeParameter method name, and failures come
                // back as DateTime.Now.
                dateFuncValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", strDefaultValue);

            }
            string propertyName = objectParameter.Name;
            // Equality on the resolved DateTime is the default for the categories not handled
            // below.
            Expression express = Expression.Eq(propertyName, dateFuncValue);
            // Funds compare equal to "yyyy-MM-dd" text. Bonds and futures take the latest date at
            // or before the value. Other categories keep equality.
            if (indexType == EnumIndicatorCategory.FUND)
            {
                express = Expression.Eq(propertyName, Convert.ToDateTime(dateFuncValue).ToString("yyyy-MM-dd"));
            }
            else if (indexType == EnumIndicatorCategory.BOND || indexType == EnumIndicatorCategory.FUTURE)
            {
                // Bonds and futures compare at-or-before, whatever the parameter's Sign or
                // Description.
                express = Expression.Le(propertyName, dateFuncValue);
            }
            else if (indexType == EnumIndicatorCategory.STOCK)
            {
                // funcValue is refreshed from dateFuncValue's text, so both stock branches below
                // use the resolved date. The text round trip drops fractions of a second.
                DateTime.TryParse(dateFuncValue.ToString(), out funcValue);
                // For stocks, a Description of "LE" gives equality and anything else gives
                // at-or-before, so the sign is the inverse of the label.
                if (objectParameter.Description != "LE")
                {
                    express = Expression.Le(propertyName, funcValue);
                }
                else
                {
                    express = Expression.Eq(propertyName, funcValue);
                }
            }
            expressionList.Add(express);
        }

        /// <summary>
        /// 交易日期
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static string GetTradingDate(List<Expression> expressionList, ObjectParamter objectParameter, EnumIndicatorCategory indexType)
        {
            // Key variant of GetTradingDateExpression: the same first-part and method-name
            // resolution, but only text is produced.
            string defaultValue = objectParameter.DefaultValue.ToString();
            string[] defaultValues = defaultValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            string strDefaultValue = defaultValues[0];
            DateTime funcValue = DateTime.Now;
            bool success = DateTime.TryParse(strDefaultValue, out funcValue);
            DateTime dateFuncValue;
            if (success)
            {
                dateFuncValue = funcValue;
            }
            else
            {
                dateFuncValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", strDefaultValue);
            }
            // yyyy-MM-dd for every category; indexType does not affect the text.
            return dateFuncValue.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// 进行普通的条件添加
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetDefaultExpression(List<Expression> expressionList, ObjectParamter objectParameter)
        {
            // Type 312 with a dash is read as an integer range; for example, "5-10" becomes
            // Between(name, 5, 10). A value with more than one dash uses only the first two parts.
            if (objectParameter.Type == "312" && objectParameter.DefaultValue.ToString().IndexOf('-') != -1)
            {
                string[] str = objectParameter.DefaultValue.ToString().Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                int from = Convert.ToInt32(str[0]);
                // A value such as "-5" leaves one part after splitting, so str[1] throws and the
                // caller's catch returns null. Non-integer parts throw in Convert.ToInt32 the same
                // way.
                int to = Convert.ToInt32(str[1]);
                string propertyName = objectParameter.Name;
                expressionList.Add(Expression.Between(propertyName, from, to));
                return;
            }
            // Type 312 without a dash lands here too and becomes a text comparison using the
            // parameter's Sign.
            string defaultValue = objectParameter.DefaultValue.ToString();

            string propName = objectParameter.Name;

            // Any other parameter compares its raw text using the parameter's own sign.
            Expression expression = GetExpressionBySign(propName, defaultValue, objectParameter.Sign);
            expressionList.Add(expression);
        }
        /// <summary>
        /// 进行普通的条件添加
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static string GetDefault(List<Expression> expressionList, ObjectParamter objectParameter)
        {

            // Key variant: returns the raw text, and type 312 ranges are not split.
            return objectParameter.DefaultValue.ToString();
        }
        /// <summary>
        /// 进行下拉控件属性的添加
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetDropDownSetExpression(List<Expression> expressionList, ObjectParamter objectParameter)
        {
        }


        /// <summary>
        /// 相应的将条件字符串转换为日期型
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        /// <param name="indexType"></param>
        public static void GetStringClosingDateExpression(List<Expression> expressionList, ObjectParamter objectParameter, EnumIndicatorCategory indexType)
        {
            string defaultValue = objectParameter.DefaultValue.ToString();
            DateTime funcValue = DateTime.Now;
            switch (defaultValue)
            {
                // Only the full LordeRex.TimeParameter.GetLastestClosingDate text is recognized.
                // It is looked up through GetReportDefaultData with the bare method name.
                case "LordeRex.TimeParameter.GetLastestClosingDate":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastestClosingDate");
                    break;
                default:
                    // A value that is not a date leaves funcValue at DateTime.MinValue, because a
                    // failed TryParse writes that value. The filter then compares with MinValue as
                    // yyyy-MM-dd text.
                    DateTime.TryParse(defaultValue, out funcValue);
                    break;
            }
            string propertyName = objectParameter.Name;
            // Always equality on text, with no Sign and no category handling.
            expressionList.Add(Expression.Eq(propertyName, funcValue.ToString("yyyy-MM-dd")));
        }
        /// <summary>
        /// 截止日期Express
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetClosingDateExpression(List<Expression> expressionList, ObjectParamter objectParameter, EnumIndicatorCategory indexType)
        {
            // Date resolution is the same as in GetStringClosingDateExpression; only the filter
            // built from it differs by category.
            string defaultValue = objectParameter.DefaultValue.ToString();
            DateTime funcValue = DateTime.Now;
            switch (defaultValue)
            {
                case "LordeRex.TimeParameter.GetLastestClosingDate":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastestClosingDate");
                    break;
                default:
                    DateTime.TryParse(defaultValue, out funcValue);
                    break;
            }

            string propertyName = objectParameter.Name;
            if (indexType == EnumIndicatorCategory.FUND)
            {
                expressionList.Add(Expression.Eq(propertyName, funcValue.ToString("yyyy-MM-dd")));
                return;
            }
            // Every other category, STOCK included, filters at-or-before on the DateTime and
            // ignores the parameter's Sign.
            expressionList.Add(Expression.Le(propertyName, funcValue));
        }
        /// <summary>
        /// 截止日期
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static string GetClosingDate(List<Expression> expressionList, ObjectParamter objectParameter, EnumIndicatorCategory indexType)
        {
            string defaultValue = objectParameter.DefaultValue.ToString();
            DateTime funcValue = DateTime.Now;
            switch (defaultValue)
            {
                case "LordeRex.TimeParameter.GetLastestClosingDate":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastestClosingDate");
                    break;
                default:
                    DateTime.TryParse(defaultValue, out funcValue);
                    break;
            }
            // Key variant: the yyyy-MM-dd text of the resolved closing date.
            return funcValue.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// 报告类型Express
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetReportTypeExpression(List<Expression> expressionList, ObjectParamter objectParameter)
        {
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propertyName = objectParameter.Name;
            // The report type stays a string and is compared using the parameter's Sign.
            Expression funcValue = GetExpressionBySign(propertyName, defaultValue, objectParameter.Sign);
            expressionList.Add(funcValue);
        }
        /// <summary>
        /// 报告类型Express
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetReportTypeExpression(List<Expression> expressionList, ObjectParamter objectParameter, string sourceName)
        {
            string defaultValue = objectParameter.DefaultValue.ToString();
            // The "$" prefix matches the column naming used when several sources share one table.
            string propertyName = sourceName + "$" + objectParameter.Name;
            Expression funcValue = GetExpressionBySign(propertyName, defaultValue, objectParameter.Sign);
            expressionList.Add(funcValue);
        }

        /// <summary>
        /// Key variant used by GetExpressString: the raw value is returned, and sourceName plays no
        /// part in it.
        /// </summary>
        public static string GetReportType(List<Expression> expressionList, ObjectParamter objectParameter, string sourceName)
        {
            return objectParameter.DefaultValue.ToString();
        }
        /// <summary>
        /// 根据窗体上设置的默认值是中文还是相对日期进行相应的添加
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static void GetReportDateExpression(List<Expression> expressionList, ObjectParamter objectParameter)
        {
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propName = objectParameter.Name;
            object funcValue = null;
            // Each recognized full name maps to the TimeParameter method named by its last
            // segment. Any other text is expected to be a literal date.
            switch (defaultValue)
            {
                case "LordeRex.TimeParameter.GetLatestPhase":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLatestPhase");
                    break;
                case "LordeRex.TimeParameter.GetLastYear":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastYear");
                    break;
                case "LordeRex.TimeParameter.GetThisYearFirstQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetThisYearFirstQuarter");
                    break;
                case "LordeRex.TimeParameter.GetLastYearFirstQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastYearFirstQuarter");
                    break;
                case "LordeRex.TimeParameter.GetThisYearSecondQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetThisYearSecondQuarter");
                    break;
                case "LordeRex.TimeParameter.GetLastYearSecondQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastYearSecondQuarter");
                    break;
                case "LordeRex.TimeParameter.GetThisYearThirdQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetThisYearThirdQuarter");
                    break;
                case "LordeRex.TimeParameter.GetLastYearThirdQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastYearThirdQuarter");
                    break;
            }
            // A value that is not a keyword must parse with Convert.ToDateTime. Otherwise it
            // throws and GetExpress returns null.
            if (funcValue == null)
            {
                funcValue = Convert.ToDateTime(defaultValue);
            }
            else
            {
                // A keyword whose method fails resolves to DateTime.Now instead of throwing, since
                // GetReportDefaultData swallows its errors.
                funcValue = Convert.ToDateTime(funcValue);
            }
            Expression expression = GetExpressionBySign(propName, funcValue, objectParameter.Sign);
            expressionList.Add(expression);
        }

        /// <summary>
        /// 根据相对日期转换为固定中文日期
        /// </summary>
        /// <param name="defalutValue"></param>
        /// <returns></returns>
        public static string GetDateForFormat(string defalutValue)
        {
            // Works from today's date without calling TimeParameter, so each quarter keyword gives
            // a fixed month-end text in this year or the last.
            DateTime nowTime = DateTime.Today;
            string strTime = "";
            switch (defalutValue)
            {
                case "LordeRex.TimeParameter.GetLatestPhase":
                    // GetLatestPhase has no fixed text and is returned unchanged, like any
                    // unrecognized value.
                    strTime = defalutValue;
                    break;
                case "LordeRex.TimeParameter.GetLastYear":
                    DateTime sevenTime = nowTime.AddYears(-1);
                    // Inside a custom format the literal "-12-31" passes through as is, so only
                    // the year is substituted.
                    strTime = sevenTime.ToString("yyyy-12-31");
                    break;
                case "LordeRex.TimeParameter.GetThisYearFirstQuarter":
                    // When today falls in year N, this gives N followed by -03-31. The other
                    // quarter cases follow the same pattern with -06-30 and -09-30.
                    strTime = nowTime.ToString("yyyy-03-31");
                    break;
                case "LordeRex.TimeParameter.GetLastYearFirstQuarter":
                    DateTime threeTime = nowTime.AddYears(-1);
                    strTime = threeTime.ToString("yyyy-03-31");
                    break;
                case "LordeRex.TimeParameter.GetThisYearSecondQuarter":
                    strTime = nowTime.ToString("yyyy-06-30");
                    break;
                case "LordeRex.TimeParameter.GetLastYearSecondQuarter":
                    DateTime fourTime = nowTime.AddYears(-1);
                    strTime = fourTime.ToString("yyyy-06-30");
                    break;
                case "LordeRex.TimeParameter.GetThisYearThirdQuarter":
                    strTime = nowTime.ToString("yyyy-09-30");
                    break;
                case "LordeRex.TimeParameter.GetLastYearThirdQuarter":
                    strTime = nowTime.AddYears(-1).ToString("yyyy-09-30");
                    break;
                default:
                    strTime = defalutValue;
                    break;
            }
            return strTime;
        }
        /// <summary>
        /// 报告日期，默认为当前季度
        /// </summary>
        /// <param name="expressionList"></param>
        /// <param name="objectParameter"></param>
        public static string GetReportDate(List<Expression> expressionList, ObjectParamter objectParameter)
        {

            // Resolves the same eight keywords as GetReportDateExpression, but returns text for
            // the key.
            string defaultValue = objectParameter.DefaultValue.ToString();
            string propName = objectParameter.Name;
            object funcValue = null;
            switch (defaultValue)
            {
                case "LordeRex.TimeParameter.GetLatestPhase":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLatestPhase");
                    break;
                case "LordeRex.TimeParameter.GetLastYear":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastYear");
                    break;
                case "LordeRex.TimeParameter.GetThisYearFirstQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetThisYearFirstQuarter");
                    break;
                case "LordeRex.TimeParameter.GetLastYearFirstQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastYearFirstQuarter");
                    break;
                case "LordeRex.TimeParameter.GetThisYearSecondQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetThisYearSecondQuarter");
                    break;
                case "LordeRex.TimeParameter.GetLastYearSecondQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastYearSecondQuarter");
                    break;
                case "LordeRex.TimeParameter.GetThisYearThirdQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetThisYearThirdQuarter");
                    break;
                case "LordeRex.TimeParameter.GetLastYearThirdQuarter":
                    funcValue = GetReportDefaultData("LordeRex", "LordeRex.TimeParameter", "GetLastYearThirdQuarter");
                    break;
            }
            if (funcValue == null)
            {
                funcValue = Convert.ToDateTime(defaultValue);
            }
            // Both branches leave a DateTime in funcValue, so the text is its general,
            // culture-dependent form with a time part.
            return funcValue.ToString();
        }
        /// <summary>
        /// 对于默认值为“LordeRex.TimeParameter.方法名”的进行调用
        /// </summary>
        /// <param name="nameSpace">命名空间</param>
        /// <param name="className">类的名称</param>
        /// <param name="funcName">调用的方法名称</param>
        /// <returns></returns>
        public static DateTime GetReportDefaultData(string nameSpace, string className, string funcName)
        {
            // The nameSpace argument is ignored, and the assembly name is always LordeRex.
            nameSpace = "LordeRex";
            try
            {
                // The assembly is loaded from the application's startup folder by file name, so it
                // must sit beside the executable.
                string filePath = Application.StartupPath; //取得当前路径。
                // Each call loads by path and reflects again; this method keeps no cache between
                // calls.
                Assembly dddd = Assembly.LoadFile(Path.Combine(filePath, string.Format("{0}.dll", nameSpace))); //加载非本程序集的程序集。
                // GetType returns null for an unknown class name, and the next line then throws.
                // The catch turns that into DateTime.Now.
                Type t = dddd.GetType(className);
                // funcName is used as is, so a value that still carries a namespace prefix finds
                // no method. GetMethod returns null, and the result falls back to DateTime.Now.
                MethodInfo getXzqhqcByXzqhdmMethodInfo = t.GetMethod(funcName);
                // The class needs a public parameterless constructor, and the method is invoked
                // with no arguments on this instance.
                object LoginServerObj = dddd.CreateInstance(className);
                // The cast requires the target method to return string; anything else throws and
                // falls through to DateTime.Now.
                string funcValue = (string)getXzqhqcByXzqhdmMethodInfo.Invoke(LoginServerObj, null);
                getXzqhqcByXzqhdmMethodInfo = null;
                dddd = null;
                t = null;
                LoginServerObj = null;

                DateTime dt = DateTime.Now;
                // A null return keeps dt at DateTime.Now.
                if (funcValue != null)
                {
                    // When parsing fails, TryParse sets dt to DateTime.MinValue, not Now.
                    DateTime.TryParse(funcValue, out dt);
                }
                return dt;
            }
            catch (Exception)
            {
                // Any failure, from a missing DLL to a wrong return type, yields the current time
                // instead of an error.
                return DateTime.Now;
            }
        }
        /// <summary>
        /// 添加条件
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="funcValue"></param>
        /// <param name="sign"></param>
        /// <returns></returns>
        public static Expression GetExpressionBySign(string parameterName, object funcValue, SignType sign)
        {

            // A sign outside the five listed falls back to equality.
            switch (sign)
            {
                case SignType.LE:
                    return Expression.Le(parameterName, funcValue);
                case SignType.LT:
                    return Expression.Lt(parameterName, funcValue);
                case SignType.Equal:
                    return Expression.Eq(parameterName, funcValue);
                case SignType.GT:
                    return Expression.Gt(parameterName, funcValue);
                case SignType.GE:
                    return Expression.Ge(parameterName, funcValue);
            }
            return Expression.Eq(parameterName, funcValue);

        }
        /// <summary>
        /// 比较指标是否相同，指标名称不同，并且参数必须相同
        /// </summary>
        /// <param name="ind1"></param>
        /// <param name="ind2"></param>
        /// <returns></returns>
        public static bool CompareIndicatorPara(Indicator ind1, Indicator ind2)
        {
            // Only ParaMeters is compared; the indicator names are not read. Two empty strings
            // match, an empty and a non-empty string do not, and two non-empty strings match when
            // they are equal after ToUpper, so "abc" and "ABC" match.
            string ind1Para = ind1.ParaMeters;
            string ind2Para = ind2.ParaMeters;
            if (ind1Para == "" && ind2Para == "")
            {
                return true;
            }
            else if (ind1Para != "" && ind2Para != "")
            {
                if (ind1Para.ToUpper() == ind2Para.ToUpper())
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 把DataSet与GridBindingData里面的信息进行合并
        /// </summary>
        /// <param name="gbd">信息数据</param>
        /// <param name="copyTable">复制出来的数据表</param>
        /// <param name="indexType">指数类型</param>
        public static void MergeIndexData(GridBindingData gbd, DataTable copyTable, EnumIndicatorCategory indexType)
        {
            // A null GridBindingDataSet throws here, before the try block.
            if (gbd != null && gbd.GridBindingDataSet.Tables.Count > 0)
            {
                try
                {
                    // Each hash pairs one result table with the column units GetIndexData built
                    // for it, so every table is mapped separately onto the same copy table.
                    foreach (GridBindingHash hash in gbd.GridBindingHashList)
                    {
                        string tableName = hash.DataTableName;
                        List<GridColumnUnit> columnList = hash.GridColumnUnitList;
                        // A hash whose table is missing from the DataSet leaves dataTable null. A
                        // later access throws, and the catch logs it and ends the merge.
                        DataTable dataTable = gbd.GridBindingDataSet.Tables[tableName];
                        /*
                         * 该Dictionary放置数据库的某列，对应复制的列表中的列的集合
                         * 例如：行情中，在界面定义一个成交金额定义了两个字段，AMOUNT,BIGAMOUNT
                         * 这个时候，按成交金额获取得到数据后，可能会同时有AMOUNT，BIGAMOUNT
                         * 
                         * 这里的定义为：
                         * string 表名（数据来源）
                         * List<string> 表中的列名:对应拷贝表中的列名 
                         * 
                         */
                        Dictionary<string, List<string>> dicNameDT = new Dictionary<string, List<string>>();
                        Dictionary<string, decimal> dicIndProportion = new Dictionary<string, decimal>();
                        // The map goes from result column name to the copy-table columns fed by
                        // it. For example, two indicators reading AMOUNT under numbers N1 and N2
                        // give AMOUNT mapped to N1 and N2.
                        foreach (GridColumnUnit uniColumn in columnList)
                        {
                            // Key columns are excluded, so the code column in copyTable is never
                            // overwritten.
                            if (uniColumn.ColumnNO != "BONDCODE" && uniColumn.ColumnNO != "SECURITYCODE" && uniColumn.FieldName != null)
                            {
                                if (!dicNameDT.ContainsKey(uniColumn.FieldName))
                                {
                                    dicNameDT[uniColumn.FieldName] = new List<string>();
                                }
                                dicNameDT[uniColumn.FieldName].Add(uniColumn.ColumnNO);
                                // Only proportions other than 1 are stored; a missing entry means
                                // the value is copied unscaled.
                                if (uniColumn.Proportion != 1)
                                {
                                    dicIndProportion[uniColumn.ColumnNO] = uniColumn.Proportion;
                                }
                            }
                        }
                        // Copy-table columns are created from the result's column types, but only
                        // for result columns that appear in the map. Unmapped result columns are
                        // ignored.
                        foreach (DataColumn dc in dataTable.Columns)
                        {
                            if (dicNameDT.ContainsKey(dc.ColumnName))
                            {
                                foreach (string fromCol in dicNameDT[dc.ColumnName])
                                {
                                    // The Columns indexer returns null for a missing name, so
                                    // existing columns keep their current type and data.
                                    if (copyTable.Columns[fromCol] == null && fromCol != "BONDCODE" && fromCol != "SECURITYCODE")
                                    {
                                        /*
                                         * 这里解释一下
                                         * 因为返回的数据DataTable里面定义的Long型，无法进行转换
                                         * 所以这里定义为Decimal型来存储，所以新的DataColumn必须为Decimal型
                                         * 除此之外的话，还是按照原先的来。
                                         */
                                        Type dcType = null;
                                        // Int64 columns are created as decimal, so that scaled
                                        // results divided by a proportion can be stored.
                                        if (dc.DataType == typeof(Int64))
                                        {
                                            dcType = typeof(decimal);
                                        }
                                        else
                                        {
                                            dcType = dc.DataType;
                                        }
                                        DataColumn dataColumn = new DataColumn(fromCol, dcType);
                                        copyTable.Columns.Add(dataColumn);
                                    }
                                }
                            }
                        }
                        double count = copyTable.Rows.Count;

                        // An empty copy table ends the whole merge, including the remaining
                        // hashes; the finally block still runs.
                        if (count == 0.0) return;
                        /*
                         * 只处理一列（5998需求）、避免低效率处理浪费的情况
                         */
                        Dictionary<string, List<DataRow>> dataDic = new Dictionary<string, List<DataRow>>();
                        string col = "";
                        // The column mapped from the second column of the returned table is the
                        // one that gets blanked below.
                        if (dataTable.Columns.Count >= 2)
                        {
                            string chkCol = dataTable.Columns[1].ColumnName;
                            if (dicNameDT.ContainsKey(chkCol) && dicNameDT[chkCol].Count > 0)
                            {
                                col = dicNameDT[chkCol][0];
                            }
                        }
                        // Copy rows are bucketed by key first, so each result row finds its
                        // targets with one dictionary lookup instead of a scan of the copy table.
                        foreach (DataRow dr in copyTable.Rows)
                        {
                            // The copy table must have a SECURITYCODE column for every category,
                            // bonds included. Without it the indexer throws, and the catch logs
                            // the error.
                            string colValue = ((string)dr["SECURITYCODE"].ToString());
                            /*
                             * 下面关于债券的处理只是统一用户机构对应数据,统一相应的处理
                             */
                            if (indexType == EnumIndicatorCategory.BOND)
                            {
                                // 债券处理跟DateTable时不对应的情况下出现
                                if (!dataTable.Columns.Contains("SECURITYCODE") && !dataTable.Columns.Contains("TEXCH") && dataTable.Columns.Contains("SNAME"))
                                {
                                    int index = colValue.IndexOf(".");
                                    if (index != -1)
                                    {
                                        // For bond rows whose result lacks SECURITYCODE and TEXCH
                                        // but has SNAME, the key is the code before the dot plus
                                        // the short name. This matches the BONDCODE+SNAME key
                                        // built from the result below.
                                        colValue = colValue.Substring(0, index);
                                    }
                                    // This key part also needs a SECURITYSHORTNAME column on the
                                    // copy table.
                                    colValue = colValue + dr["SECURITYSHORTNAME"].ToString();
                                }
                            }
                            //证券代码或BONDCODE不能查询详细情况，或则行业板块不能进行数据绑定的时候出现
                            else if (gbd.FullMatched != 1)
                            {
                                // Unless FullMatched is 1, the key drops everything from the first
                                // dot; for example, "ABC.XY" becomes "ABC". The result key is
                                // trimmed the same way.
                                int index = colValue.IndexOf(".");
                                if (index != -1)
                                {
                                    colValue = colValue.Substring(0, index);
                                }
                            }

                            // Several copy rows can share a key after trimming; for example, ABC.X
                            // and ABC.Y both become ABC, and both receive the same values.
                            if (!dataDic.ContainsKey(colValue))
                            {
                                dataDic[colValue] = new List<DataRow>();
                            }
                            /*
                             * 为了作出相应的变化请求，将变化列的值间歇的赋空
                             */
                            if (copyTable.Columns.Contains(col) && dr[col] != DBNull.Value)
                            {
                                // Blanking happens for every copy row before refilling, so a row
                                // with no matching result keeps an empty cell in this column.
                                // Other mapped columns keep their previous values when unmatched.
                                dr[col] = DBNull.Value;
                            }
                            dataDic[colValue].Add(dr);
                        }
                        /*
                         * 下面对dr里面的值，根据dt进行改变,dt里面含有两个字段，一个是数据库英文名称，一个是代码
                         */

                        ClientCommonDataService localCommonDataService = ClientCallBack.GetInstance().CommonDataService;

                        // The market relation map is fetched once per hash and consulted only for
                        // bond results with a TEXCH column.
                        Dictionary<string, string> marketRelationDict = localCommonDataService.QueryMarketRelation();

                        // The result keys built here must match the copy table keys built above,
                        // or rows stay empty.
                        foreach (DataRow dr in dataTable.Rows)
                        {
                            string columnKey = string.Empty;
                            // Bond results never strip a suffix, whatever FullMatched says. The
                            // key's shape depends on which columns the result carries.
                            if (indexType == EnumIndicatorCategory.BOND)
                            {
                                string bondCategory = "";
                                if (dataTable.Columns.Contains("TEXCH"))
                                {
                                    string tempMarketCode = dr["TEXCH"].ToString();
                                    // TEXCH is translated through the market relation map. An
                                    // unknown market is only logged, and the row stays unmatched.
                                    if (marketRelationDict.ContainsKey(tempMarketCode))
                                    {
                                        bondCategory = marketRelationDict[tempMarketCode];
                                        // A copy row matches only if its SECURITYCODE equals
                                        // BONDCODE followed by the mapped market value, since bond
                                        // copy keys are left whole in this case.
                                        columnKey = dr["BONDCODE"].ToString() + bondCategory;
                                    }
                                    else
                                    {
                                        LogWriter.Write("***服务端***\r\n债券回调表格中的市场类型不存在：", tempMarketCode, LogScope.Info);
                                    }
                                }
                                else if (dataTable.Columns.Contains("SNAME") && dataTable.Columns.Contains("BONDCODE") && !dataTable.Columns.Contains("SECURITYCODE"))
                                {
                                    bondCategory = dr["SNAME"].ToString();
                                    columnKey = dr["BONDCODE"].ToString() + bondCategory;
                                }
                                else
                                {
                                    // This branch reads SECURITYCODE from the result, so a bond
                                    // result without TEXCH and without the SNAME and BONDCODE pair
                                    // must have that column.
                                    columnKey = dr["SECURITYCODE"].ToString();
                                }

                            }
                            else
                            {
                                columnKey = dr["SECURITYCODE"].ToString();
                                if (gbd.FullMatched != 1)
                                {
                                    int index = columnKey.IndexOf(".");
                                    if (index != -1)
                                    {
                                        columnKey = columnKey.Substring(0, index);
                                    }
                                }
                            }
                            // Result rows without a matching copy key are skipped without logging.
                            if (dataDic.ContainsKey(columnKey))
                            {
                                foreach (DataColumn dataColumn in dataTable.Columns)
                                {
                                    string originalColName = dataColumn.ColumnName;
                                    if (dicNameDT.ContainsKey(originalColName))
                                    {
                                        foreach (string colName in dicNameDT[originalColName])
                                        {
                                            foreach (DataRow dataRow in dataDic[columnKey])
                                            {
                                                //避免证券代码在TOTAL、QUERY、OTHER进行覆盖列中代码错误的情况
                                                if (colName != "SECURITYCODE")
                                                {
                                                    decimal propValue = 1;
                                                    if (dicIndProportion.ContainsKey(colName))
                                                    {
                                                        propValue = dicIndProportion[colName];
                                                    }
                                                    // A proportion of 0 is treated as 1, which avoids
                                                    // dividing by zero.
                                                    if (propValue == 1 || propValue == 0)
                                                    {
                                                        // Unscaled values are copied as is, DBNull included,
                                                        // so a null result clears the target cell.
                                                        dataRow[colName] = dr[originalColName];
                                                    }
                                                    else
                                                    {
                                                        // A DBNull result leaves the target cell untouched
                                                        // on the scaled path, unlike the direct copy above.
                                                        if (!(dr[originalColName] is DBNull))
                                                        {
                                                            decimal childValue = 0;
                                                            try
                                                            {
                                                                // A value that cannot be converted becomes 0, so it
                                                                // is shown as 0 instead of left empty.
                                                                childValue = Convert.ToDecimal(dr[originalColName]);
                                                            }
                                                            catch
                                                            {
                                                                childValue = 0;
                                                            }
                                                            childValue /= propValue;
                                                            dataRow[colName] = childValue;
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                        marketRelationDict.Clear();

                        dataDic.Clear();
                        dicNameDT.Clear();
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("MergeIndexData", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Error);
                    return;
                }
                finally
                {
                    // The finally block runs on every exit from the try, including the early
                    // return on an empty copy table and the return after a logged exception.
                    if (gbd.GridBindingDataSet != null)
                    {
                        gbd.GridBindingDataSet.Dispose();
                    }

                    if (gbd.GridBindingHashList != null)
                    {
                        // Clearing the hash list means a second merge of the same GridBindingData
                        // has nothing to map.
                        gbd.GridBindingHashList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// 把DataSet与GridBindingData里面的信息进行合并 - 融合板块策略部分，为了复用将少量代码复制到这里
        /// </summary>
        /// <param name="gbd">信息数据</param>
        /// <param name="copyTable">复制出来的数据表</param>
        /// <param name="indexType">指数类型</param>
        public static void MergeIndexDataForBlock(GridBindingData gbd, DataTable copyTable, EnumIndicatorCategory indexType)
        {
            // Same mapping and scaling steps as MergeIndexData, but copy rows are keyed by their
            // ID column and there is no bond-specific key handling.
            if (gbd != null && gbd.GridBindingDataSet.Tables.Count > 0)
            {
                try
                {
                    foreach (GridBindingHash hash in gbd.GridBindingHashList)
                    {
                        string tableName = hash.DataTableName;
                        List<GridColumnUnit> columnList = hash.GridColumnUnitList;
                        DataTable dataTable = gbd.GridBindingDataSet.Tables[tableName];
                        /*
                         * 该Dictionary放置数据库的某列，对应复制的列表中的列的集合
                         * 例如：行情中，在界面定义一个成交金额定义了两个字段，AMOUNT,BIGAMOUNT
                         * 这个时候，按成交金额获取得到数据后，可能会同时有AMOUNT，BIGAMOUNT
                         * 
                         * 这里的定义为：
                         * string 表名（数据来源）
                         * List<string> 表中的列名:对应拷贝表中的列名 
                         * 
                         */
                        Dictionary<string, List<string>> dicNameDT = new Dictionary<string, List<string>>();
                        Dictionary<string, decimal> dicIndProportion = new Dictionary<string, decimal>();
                        foreach (GridColumnUnit uniColumn in columnList)
                        {
                            if (uniColumn.ColumnNO != "BONDCODE" && uniColumn.ColumnNO != "SECURITYCODE" && uniColumn.FieldName != null)
                            {
                                if (!dicNameDT.ContainsKey(uniColumn.FieldName))
                                {
                                    dicNameDT[uniColumn.FieldName] = new List<string>();
                                }
                                dicNameDT[uniColumn.FieldName].Add(uniColumn.ColumnNO);
                                if (uniColumn.Proportion != 1)
                                {
                                    dicIndProportion[uniColumn.ColumnNO] = uniColumn.Proportion;
                                }
                            }
                        }
                        foreach (DataColumn dc in dataTable.Columns)
                        {
                            if (dicNameDT.ContainsKey(dc.ColumnName))
                            {
                                foreach (string fromCol in dicNameDT[dc.ColumnName])
                                {
                                    if (copyTable.Columns[fromCol] == null && fromCol != "BONDCODE" && fromCol != "SECURITYCODE")
                                    {
                                        /*
                                         * 这里解释一下
                                         * 因为返回的数据DataTable里面定义的Long型，无法进行转换
                                         * 所以这里定义为Decimal型来存储，所以新的DataColumn必须为Decimal型
                                         * 除此之外的话，还是按照原先的来。
                                         */
                                        Type dcType = null;
                                        if (dc.DataType == typeof(Int64))
                                        {
                                            dcType = typeof(decimal);
                                        }
                                        else
                                        {
                                            dcType = dc.DataType;
                                        }
                                        DataColumn dataColumn = new DataColumn(fromCol, dcType);
                                        copyTable.Columns.Add(dataColumn);
                                    }
                                }
                            }
                        }
                        double count = copyTable.Rows.Count;

                        if (count == 0.0) return;
                        /*
                         * 只处理一列（5998需求）、避免低效率处理浪费的情况
                         */
                        Dictionary<string, List<DataRow>> dataDic = new Dictionary<string, List<DataRow>>();
                        string col = "";
                        if (dataTable.Columns.Count >= 2)
                        {
                            string chkCol = dataTable.Columns[1].ColumnName;
                            if (dicNameDT.ContainsKey(chkCol) && dicNameDT[chkCol].Count > 0)
                            {
                                col = dicNameDT[chkCol][0];
                            }
                        }
                        // Copy keys come from ID, while the result keys below come from
                        // SECURITYCODE. Both are cut at the first dot unless FullMatched is 1.
                        foreach (DataRow dr in copyTable.Rows)
                        {
                            // Block copy tables carry their code in ID, not SECURITYCODE.
                            string colValue = ((string)dr["ID"].ToString());

                            //证券代码或BONDCODE不能查询详细情况，或则行业板块不能进行数据绑定的时候出现
                            if (gbd.FullMatched != 1)
                            {
                                int index = colValue.IndexOf(".");
                                if (index != -1)
                                {
                                    colValue = colValue.Substring(0, index);
                                }
                            }

                            if (!dataDic.ContainsKey(colValue))
                            {
                                dataDic[colValue] = new List<DataRow>();
                            }
                            /*
                             * 为了作出相应的变化请求，将变化列的值间歇的赋空
                             */
                            if (copyTable.Columns.Contains(col) && dr[col] != DBNull.Value)
                            {
                                dr[col] = DBNull.Value;
                            }
                            dataDic[colValue].Add(dr);
                        }
                        /*
                         * 下面对dr里面的值，根据dt进行改变,dt里面含有两个字段，一个是数据库英文名称，一个是代码
                         */

                        ClientCommonDataService localCommonDataService = ClientCallBack.GetInstance().CommonDataService;

                        Dictionary<string, string> marketRelationDict = localCommonDataService.QueryMarketRelation();

                        foreach (DataRow dr in dataTable.Rows)
                        {
                            string columnKey = string.Empty;
                            columnKey = dr["SECURITYCODE"].ToString();
                            if (gbd.FullMatched != 1)
                            {
                                int index = columnKey.IndexOf(".");
                                if (index != -1)
                                {
                                    columnKey = columnKey.Substring(0, index);
                                }
                            }

                            // A matching key fills every copy row bucketed under it, as in
                            // MergeIndexData.
                            if (dataDic.ContainsKey(columnKey))
                            {
                                foreach (DataColumn dataColumn in dataTable.Columns)
                                {
                                    string originalColName = dataColumn.ColumnName;
                                    if (dicNameDT.ContainsKey(originalColName))
                                    {
                                        foreach (string colName in dicNameDT[originalColName])
                                        {
                                            foreach (DataRow dataRow in dataDic[columnKey])
                                            {
                                                //避免证券代码在TOTAL、QUERY、OTHER进行覆盖列中代码错误的情况
                                                if (colName != "SECURITYCODE")
                                                {
                                                    decimal propValue = 1;
                                                    if (dicIndProportion.ContainsKey(colName))
                                                    {
                                                        propValue = dicIndProportion[colName];
                                                    }
                                                    if (propValue == 1 || propValue == 0)
                                                    {
                                                        dataRow[colName] = dr[originalColName];
                                                    }
                                                    else
                                                    {
                                                        if (!(dr[originalColName] is DBNull))
                                                        {
                                                            decimal childValue = 0;
                                                            try
                                                            {
                                                                childValue = Convert.ToDecimal(dr[originalColName]);
                                                            }
                                                            catch
                                                            {
                                                                childValue = 0;
                                                            }
                                                            childValue /= propValue;
                                                            dataRow[colName] = childValue;
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                        marketRelationDict.Clear();

                        dataDic.Clear();
                        dicNameDT.Clear();
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("MergeIndexData", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Error);
                    return;
                }
                finally
                {
                    // Disposal and hash clearing follow the same rules as in MergeIndexData.
                    if (gbd.GridBindingDataSet != null)
                    {
                        gbd.GridBindingDataSet.Dispose();
                    }

                    if (gbd.GridBindingHashList != null)
                    {
                        gbd.GridBindingHashList.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// 把DataSet与GridBindingData里面的信息进行合并 和相同DUIBI指标相关
        /// </summary>
        /// <param name="gbd">信息数据</param>
        /// <param name="copyTable">复制出来的数据表</param>
        /// <param name="indexType">指数类型</param>
        public static void MergeIndexDataForBlockDuiBi(GridBindingData gbd, DataTable copyTable, EnumIndicatorCategory indexType)
        {
            // Instead of copying values by key, this variant pivots the result so that each row's
            // first value becomes a column. It then writes the raw value and its percentage gap to
            // a reference value into one row of the copy table.
            if (gbd != null && gbd.GridBindingDataSet.Tables.Count > 0)
            {
                try
                {
                    foreach (GridBindingHash hash in gbd.GridBindingHashList)
                    {
                        string tableName = hash.DataTableName;
                        List<GridColumnUnit> columnList = hash.GridColumnUnitList;
                        DataTable dataTable = gbd.GridBindingDataSet.Tables[tableName];
                        /*
                         * 该Dictionary放置数据库的某列，对应复制的列表中的列的集合
                         * 例如：行情中，在界面定义一个成交金额定义了两个字段，AMOUNT,BIGAMOUNT
                         * 这个时候，按成交金额获取得到数据后，可能会同时有AMOUNT，BIGAMOUNT
                         * 
                         * 这里的定义为：
                         * string 表名（数据来源）
                         * List<string> 表中的列名:对应拷贝表中的列名 
                         * 
                         */
                        Dictionary<string, List<string>> dicNameDT = new Dictionary<string, List<string>>();
                        Dictionary<string, decimal> dicIndProportion = new Dictionary<string, decimal>();
                        // Proportions are recorded per ColumnNO here, as in the other merges.
                        foreach (GridColumnUnit uniColumn in columnList)
                        {
                            if (uniColumn.ColumnNO != "BONDCODE" && uniColumn.ColumnNO != "SECURITYCODE" && uniColumn.FieldName != null)
                            {
                                if (!dicNameDT.ContainsKey(uniColumn.FieldName))
                                {
                                    dicNameDT[uniColumn.FieldName] = new List<string>();
                                }
                                dicNameDT[uniColumn.FieldName].Add(uniColumn.ColumnNO);
                                if (uniColumn.Proportion != 1)
                                {
                                    dicIndProportion[uniColumn.ColumnNO] = uniColumn.Proportion;
                                }
                            }
                        }
                        //这里不能依赖从DataTable中带出来的列来组织DataTable结果. 
                        //这里存在一个问题:如果后台结果出现唯一值原则的情况,我们需要对应回客户端指标的ColumnNO
                        double count = copyTable.Rows.Count;

                        if (count == 0.0) return;
                        //进行数据的绑定，处理期间数据。
                        Dictionary<string, List<DataRow>> dataDic = new Dictionary<string, List<DataRow>>();
                        string col = "";
                        if (dataTable.Columns.Count >= 2)
                        {
                            string chkCol = dataTable.Columns[1].ColumnName;
                            if (dicNameDT.ContainsKey(chkCol) && dicNameDT[chkCol].Count > 0)
                            {
                                col = dicNameDT[chkCol][0];
                            }
                        }
                        // 需要将一个表中多个指标按照同一个列名显示的情况，转换两个表中的数据按照相同的指标名称显示。
                        DataTable duibi = new DataTable();
                        //添加列名
                        for (int j = 0; j < dataTable.Rows.Count; j++)
                        {
                            // Each distinct first-column value becomes one pivot column; for
                            // example, first values A and B give the columns A_indicatorvalue and
                            // B_indicatorvalue.
                            if (dataTable.Rows[j][0] != null)
                            {
                                string fieldName = dataTable.Rows[j][0].ToString() + "_indicatorvalue";
                                if (!duibi.Columns.Contains(fieldName))
                                {
                                    duibi.Columns.Add(fieldName);
                                }
                            }
                        }
                        // One pivot row per non-key column in the result, so pivot row k holds
                        // result column k+1.
                        for (int i = 1; i < dataTable.Columns.Count; i++)
                        {
                            // For a result with columns CODE, V1 and V2 and rows (A, 1, 2) and (B,
                            // 3, 4), the pivot gets two rows: (1, 3) and (2, 4).
                            DataRow row = duibi.NewRow();
                            duibi.Rows.Add(row);
                        }
                        //添加列数据。
                        foreach (DataRow dr in dataTable.Rows)
                        {
                            if (duibi.Columns.Contains(dr.ItemArray[0].ToString() + "_indicatorvalue"))
                            {
                                for (int j = 1; j < dr.ItemArray.Length; j++)
                                {
                                    // A later result row with the same first value overwrites an
                                    // earlier one.
                                    duibi.Rows[j - 1][dr.ItemArray[0].ToString() + "_indicatorvalue"] = dr.ItemArray[j];
                                }
                            }

                        }
                        string indicatorNO = "";
                        //通过表名获得相应的指标代码，然后获得相应对比指标行数
                        if (dicTalbeNameIndicatorNo.ContainsKey(dataTable.TableName))
                        {
                            // dataTable was fetched by hash.DataTableName, so this is the GUID
                            // name that GetIndexData recorded for BLOCK requests.
                            indicatorNO = dicTalbeNameIndicatorNo[dataTable.TableName];
                        }
                        //通过对比指标代码，获得到相应的比较行数
                        int localIndicatorRowNo = -1;
                        if (dicIndicatorRowNo.ContainsKey(indicatorNO))
                        {
                            // The row number indexes copyTable.Rows directly, so it must be below
                            // the copy table's row count. An out-of-range number throws, and the
                            // catch logs it.
                            localIndicatorRowNo = dicIndicatorRowNo[indicatorNO];
                        }
                        //获取到相应的显示样式
                        string decFormat = "";
                        if (dicIndicaotorFormatType.ContainsKey(indicatorNO))
                        {
                            decFormat = dicIndicaotorFormatType[indicatorNO];
                        }
                        // Pivot columns are visited in the order in which their first values
                        // appeared in the result.
                        foreach (var item in duibi.Columns)
                        {
                            for (int i = 0; i < copyTable.Columns.Count; i++)
                            {
                                DataColumn copyTableCol = copyTable.Columns[i];
                                // Copy columns are matched by prefix, and only the first match per
                                // pivot column is filled, because of the break below.
                                if (copyTableCol.ColumnName.StartsWith(((DataColumn)item).ColumnName))
                                {
                                    // Every pivot row writes to the same copy row and the same two
                                    // cells, so when the result has several data columns, the last
                                    // pivot row with a value decides what remains.
                                    for (int k = 0; k < duibi.Rows.Count; k++)
                                    {
                                        // Column 1 of the comparison row is the reference value,
                                        // and its absolute value is used. Nothing is written when
                                        // the row is unknown or either value is null.
                                        if (localIndicatorRowNo != -1 && copyTable.Rows[localIndicatorRowNo][1] != DBNull.Value && duibi.Rows[k][((DataColumn)item).ColumnName] != DBNull.Value)
                                        {
                                            double duibiScope = Math.Abs(Convert.ToDouble(copyTable.Rows[localIndicatorRowNo][1]));
                                            double primitive = Convert.ToDouble(duibi.Rows[k][((DataColumn)item).ColumnName]);

                                            double propValue = 1;
                                            if (dicIndProportion.ContainsKey(indicatorNO))
                                            {
                                                propValue = Convert.ToDouble((dicIndProportion[indicatorNO]));
                                            }
                                            if (propValue != 0 && propValue != 1)
                                            {
                                                // Scaling uses the proportion stored for the
                                                // indicator NO, when the stored column keys include
                                                // it.
                                                primitive /= propValue;
                                            }
                                            // The scaled raw value is written into the matched
                                            // column first; the percentage then goes into the
                                            // column just after it.
                                            copyTable.Rows[localIndicatorRowNo][copyTableCol.ColumnName] = primitive;
                                            // The value is rounded with the indicator's format
                                            // before the division; an empty format keeps the
                                            // default text and only round-trips the number.
                                            primitive = Convert.ToDouble(primitive.ToString(decFormat));

                                            // A zero divisor leaves the percentage cell empty
                                            // instead of infinite.
                                            if (primitive == 0)
                                            {
                                                // The percentage goes to the column at i + 1, so the
                                                // matched copy column must not be the last one.
                                                // Otherwise the index throws, and the catch logs it.
                                                copyTable.Rows[localIndicatorRowNo][i + 1] = DBNull.Value;
                                                continue;
                                            }
                                            // Worked example: reference 120 and value 100 give
                                            // (120 - 100) / 100 × 100 = 20.
                                            double result = (duibiScope - primitive) / primitive;
                                            //将结果转换为百分比.
                                            result *= 100;
                                            // The percentage is written as a double with no
                                            // rounding; only the divisor was rounded.
                                            copyTable.Rows[localIndicatorRowNo][i + 1] = result;
                                        }
                                    }
                                    // break ends the scan for this pivot column after the first
                                    // prefix match, even when the comparison row was unknown and
                                    // nothing was written.
                                    break;
                                }

                            }
                        }
                        dataDic.Clear();
                        dicNameDT.Clear();
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("MergeIndexData", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Error);
                    return;
                }
                finally
                {
                    if (gbd.GridBindingDataSet != null)
                    {
                        gbd.GridBindingDataSet.Dispose();
                    }

                    if (gbd.GridBindingHashList != null)
                    {
                        gbd.GridBindingHashList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// 指标请求的分类
        /// </summary>
        private class IndicateRequestType
        {
            /// <summary>
            /// Holds one indicator's routing flags from the first pass of GetIndexData. The
            /// dispatch loop reads IsCallFunc, IsCallIndex and IsStatic in that order.
            /// </summary>
            private Indicator indicator;
            private bool isCallIndex;
            private bool isCallFunc;
            private bool isStatic;

            public Indicator Indicator
            {
                get
                {
                    return indicator;
                }
                set
                {
                    indicator = value;
                }
            }

            public bool IsCallIndex
            {
                get
                {
                    return isCallIndex;
                }
                set
                {
                    isCallIndex = value;
                }
            }

            public bool IsCallFunc
            {
                get
                {
                    return isCallFunc;
                }
                set
                {
                    isCallFunc = value;
                }
            }

            public bool IsStatic
            {
                get
                {
                    return isStatic;
                }
                set
                {
                    isStatic = value;
                }
            }

            /// <summary>
            /// Argument order is index-form, then function, then static, matching the calls in both
            /// GetIndexData overloads.
            /// </summary>
            public IndicateRequestType(Indicator _indiator, bool _isCallIndex, bool _isCallFun, bool _isStatic)
            {
                indicator = _indiator;
                isCallIndex = _isCallIndex;
                isCallFunc = _isCallFun;
                isStatic = _isStatic;
            }
        }

    }

    #endregion
}
