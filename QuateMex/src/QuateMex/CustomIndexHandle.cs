/*
 * Wraps another IndexDataCallBack to fill a defined indicator whose DefaultValue is an expression
 * over its sub-indicators. SearchAllIndexs sends one request per sub-indicator, with this object
 * as the callback, and gives a copy of the wrapped callback's IndexData to an AcceptIndexHandle as
 * the base table. Batches come back through GetIndexDataCompleted and are inserted into that
 * handler; when its AcceptCallBackEvent fires, CallBack evaluates the expression per row and
 * passes one assembled GridBindingData to the wrapped callback. SearchAllIndexs must run first,
 * since it stores the indicator and request id that CallBack reads. IndexData, IndexType, errors
 * and AfterReceiveIndexData are forwarded unchanged to the wrapped callback.
 */
using System;
using System.Collections.Generic;
using QuateMex.DataService;
using System.Windows.Forms;
using LanraVel;
using QuateMex.Util;
using ScalableExpress;
using System.Data;
using QuateMex.Entity;

namespace QuateMex
{
    /// <summary>
    /// 作为数据的回调，对数据进行一些处理，并实现需加载的但是没有显示的指标的计算
    /// </summary>
    public class CustomIndexHandle : IndexDataCallBack
    {
        /// <summary>
        /// 多批数据处理器
        /// </summary>
        private AcceptIndexHandle allDataAcceptIndexHandle;

        /// <summary>
        /// 实现数据回调的主体对象
        /// </summary>
        private IndexDataCallBack mainCallBack;

        /// <summary>
        /// 是否获取到所有的数据
        /// </summary>
        bool getAll;

        /// <summary>
        /// 请求编号
        /// </summary>
        int requestID;

        /// <summary>
        /// 当前指标
        /// </summary>
        Indicator indicator;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mainCallBack"></param>
        /// <param name="getAll"></param>
        public CustomIndexHandle(IndexDataCallBack mainCallBack, bool getAll)
        {
            this.getAll = getAll;

            this.mainCallBack = mainCallBack;
            // Each instance owns its own accept handler and subscribes to it here, so events from
            // one request never reach another wrapper.
            allDataAcceptIndexHandle = new AcceptIndexHandle();              
            allDataAcceptIndexHandle.AcceptCallBackEvent += new AcceptCallBackEventHandle(allDataAcceptIndexHandle_AcceptCallBackEvent);

        }

        public void AfterReceiveIndexData(int requestID)
        {
            this.mainCallBack.AfterReceiveIndexData(requestID);
        }

        public void ShowIndexDataError(string msg, int requestID)
        {
            this.mainCallBack.ShowIndexDataError(msg, requestID);
        }

        /// <summary>
        /// Read from the wrapped callback on every access; SearchAllIndexs hands the accept handler
        /// a copy of it, not the table itself.
        /// </summary>
        public DataTable IndexData
        {
            get
            {
                return this.mainCallBack.IndexData;
            }
        }

        public EnumIndicatorCategory IndexType
        {
            get
            {
                return this.mainCallBack.IndexType;
            }
        }

        /// <summary>
        /// The table carried by the event is ignored; CallBack reads Accept from the handler
        /// instead.
        /// </summary>
        void allDataAcceptIndexHandle_AcceptCallBackEvent(DataTable accept)
        {
            CallBack();
        }


        public void SearchAllIndexs(Indicator indicator, ref int requestID)
        {
            this.indicator = indicator;
            // Without a DefineIndicator no request is sent and requestID is only taken from the
            // service's current RequestID.
            if (indicator.DefineIndicator != null)
            {
                List<DataTransPara> dtpList = new List<DataTransPara>();
                DataTransPara dtp;
                // One DataTransPara is built per sub-indicator, each holding a single indicator
                // and its own data source name, even when several share a source.
                foreach (Indicator _indicator in indicator.DefineIndicator.IdList)
                {
                    dtp = new DataTransPara();
                    dtp.DataSourceEngName = _indicator.DataSourceEngName;
                    // Parent parameter values are copied into the sub-indicator before it is
                    // queued, so the request carries them.
                    AssignIndiatorParameterToSubIndicator(indicator, _indicator);
                    
                    dtp.IndicatorList.Add(_indicator);
                    dtpList.Add(dtp);
                }
                // With an empty IdList no service call is made: the base table still goes to the
                // accept handler, requestID becomes -1, and the stored requestID is left unchanged
                // because the method returns early.
                if(dtpList.Count==0)
                {
                    allDataAcceptIndexHandle.AddBindingSource(IndexData.Copy());
                    requestID = -1;
                    return;
                }
                List<int> requests = new List<int>();
                allDataAcceptIndexHandle.IndexType = IndexType;//设置回调类型
                
                // Passing this as the callback routes returned batches to GetIndexDataCompleted
                // here, not straight to the wrapped callback.
                IndexDataService.GetIndexData(dtpList, this, IndexType, true, ref requests);               
                // When no request ids come back, the accept handler receives neither the request
                // list nor the base table.
                if(requests.Count>0)
                {
                    allDataAcceptIndexHandle.Requests = requests;
                    allDataAcceptIndexHandle.AddBindingSource(IndexData.Copy());
                }
                //分批获取到的数据还未绑定到表格，等所有数据回到之后的回调函数中绑定到表格
            }
            // The id is kept so CallBack can stamp it on the GridBindingData it builds.
            requestID=IndexDataService.RequestID;
            this.requestID = requestID;
        }

        /// <summary>
        /// 把定义指标中的指标参数复制给子指标中同名参数
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="subIndicator"></param>
        private void AssignIndiatorParameterToSubIndicator(Indicator indicator,Indicator subIndicator)
        {
            // Both parameter lists are JSON held in ParaMeters; if either deserializes to null the
            // sub-indicator is left as it was.
            List<ObjectParamter> paras1 = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
            List<ObjectParamter> paras2 = JSONHelper.DeserializeObject<List<ObjectParamter>>(subIndicator.ParaMeters);
            if(paras1!=null&&paras2!=null)
            {
                foreach(ObjectParamter op2 in paras2)
                {
                    foreach(ObjectParamter op1 in paras1)
                    {
                        // Matching is by substring, not equality: a parent parameter "ABC_DATE"
                        // matches sub-indicator code "ABC" with parameter "DATE". When several
                        // parent parameters match, the last one in the parent list wins.
                        if(op1.Name.Contains(op2.Name)&&op1.Name.Contains(subIndicator.IndicatorCode))
                        {
                            op2.DefaultValue = op1.DefaultValue;
                        }
                    }
                }
                // Re-serialized only when both lists were read, replacing the sub-indicator's
                // parameter JSON.
                subIndicator.ParaMeters = JSONHelper.SerializeObject(paras2);
            }
        }

        public void GetIndexDataCompleted(GridBindingData gbd)
        {
            // Batches whose GetAll flag is false are dropped here and never reach the accept
            // handler.
            if (gbd.GetAll)
            {
                allDataAcceptIndexHandle.InsertIndexData(gbd);
            }
        }

        public void CallBack()
        {
            string columnName = indicator.NO;
            DataTable accept;
            // Nothing happens until the accept handler holds a table.
            if ( allDataAcceptIndexHandle.Accept != null)
            {
                accept = allDataAcceptIndexHandle.Accept;
                // Calculate adds the computed column to accept in place, before the table is
                // wrapped.
                Calculate(indicator, accept);//计算
                GridBindingData GridBindingData = new GridBindingData();
                GridBindingData.RequestID = this.requestID;
                DataSet ds = new DataSet();
                // A DataTable can belong to only one DataSet, so this throws if accept is already
                // in another one.
                ds.Tables.Add(accept);
                GridBindingData.GridBindingDataSet = ds;
                GridBindingHash gbh = new GridBindingHash();
                gbh.DataTableName = accept.TableName;
                gbh.GridColumnUnitList = new List<GridColumnUnit>();
                GridColumnUnit gcu = new GridColumnUnit();
                // The single column unit pairs the parent's NO with its FieldName, the same two
                // values Calculate chose the new column's name from.
                gcu.ColumnNO = indicator.NO;
                gcu.FieldName = indicator.FieldName;
                gbh.GridColumnUnitList.Add(gcu);
                GridBindingData.GridBindingHashList = new List<GridBindingHash>();
                GridBindingData.GridBindingHashList.Add(gbh);
                // The flag comes from the constructor, not from the returned batches.
                GridBindingData.GetAll = this.getAll;
                mainCallBack.GetIndexDataCompleted(GridBindingData);

            }

        }

        /// <summary>
        /// 根据序号获取指标编号
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public string GetColumnNameByIndex(int pos)
        {
            // pos is a zero-based index into IdList; an index outside it, or a missing
            // DefineIndicator, throws.
            return indicator.DefineIndicator.IdList[pos].NO;
        }

        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="accept"></param>
        public  void Calculate(Indicator indicator, DataTable accept)
        {
            // Any exception outside the per-row loop, such as a column name that already exists in
            // accept, is caught and discarded, leaving accept as it was at that point.
            try
            {
                ExpTree operator1 = new ExpTree();
                // Nothing is computed when GetRoot returns false for the expression.
                if (operator1.GetRoot(indicator.DefineIndicator.DefaultValue))
                {
                    // Keyed by each sub-indicator's NO; when two share a NO, the first one is
                    // kept.
                    Dictionary<string, Indicator> hs = new Dictionary<string, Indicator>();//存放指标编号
                    Indicator hsIndicator;
                    foreach (Indicator subIndicator in indicator.DefineIndicator.IdList)
                    {
                        if (!hs.TryGetValue(subIndicator.NO, out hsIndicator))
                        {
                            hs.Add(subIndicator.NO, subIndicator);
                        }
                    }
                    string columnName = string.IsNullOrEmpty(indicator.FieldName) ? indicator.NO : indicator.FieldName;
                    // DataType codes map as 0 to NUMBER with a double column, 3 to INTEGER with
                    // int, 1 to STRING, 4 to BOOLEAN stored in a string column, and 2 to DATE with
                    // DateTime. Any other code keeps STRING but adds no column, so each row's
                    // write fails and is logged.
                    EnumDataType enumDataType = EnumDataType.STRING;
                    //定义列的类型
                    if (indicator.DefineIndicator.DataType == 0)
                    {
                        enumDataType = EnumDataType.NUMBER;
                        accept.Columns.Add(columnName, typeof(Double));
                    }
                    else if (indicator.DefineIndicator.DataType == 3)
                    {
                        enumDataType = EnumDataType.INTEGER;
                        accept.Columns.Add(columnName, typeof(int));
                    }
                    else if (indicator.DefineIndicator.DataType == 1)
                    {
                        enumDataType = EnumDataType.STRING;
                        accept.Columns.Add(columnName, typeof(string));
                    }
                    else if (indicator.DefineIndicator.DataType == 4)
                    {
                        enumDataType = EnumDataType.BOOLEAN;
                        accept.Columns.Add(columnName, typeof(string));
                    }
                    else if (indicator.DefineIndicator.DataType == 2)
                    {
                        enumDataType = EnumDataType.DATE;
                        accept.Columns.Add(columnName, typeof(DateTime));
                    }

                    // Each row is evaluated separately; a failure is logged and that row stays
                    // without a value, and the remaining rows still run.
                    foreach (DataRow dr in accept.Rows)
                    {
                        // Starting from DBNull means a result that fails to parse is written as a
                        // null cell. For example, "abc" in a NUMBER column is stored as DBNull.
                        object value = DBNull.Value;
                        try
                        {
                            // Evaluated against the current row, with the NO-to-indicator map
                            // passed along.
                            Parameter pp = operator1.Calculate(operator1.root, dr, hs);

                            switch (enumDataType)
                            {
                                case EnumDataType.NUMBER:
                                    double result;
                                    if (double.TryParse(pp.value, out result))
                                    {
                                        value = result;
                                    }
                                    break;
                                case EnumDataType.STRING:
                                    value = pp.value;
                                    break;
                                case EnumDataType.DATE:
                                    DateTime rDateTime;
                                    if (DateTime.TryParse(pp.value, out rDateTime))
                                    {
                                        value = rDateTime;
                                    }
                                    break;
                                case EnumDataType.INTEGER:
                                    Int32 rInt32;
                                    if (Int32.TryParse(pp.value, out rInt32))
                                    {
                                        value = rInt32;
                                    }
                                    break;
                                case EnumDataType.BOOLEAN:
                                    bool rBoolean;
                                    if (Boolean.TryParse(pp.value, out rBoolean))
                                    {
                                        // Booleans are written as lower-case text to fit the
                                        // string column: "True" parses and is stored as "true".
                                        value = rBoolean ? "true" : "false";
                                    }
                                    break;
                            }

                            dr[columnName] = value;
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write("数据浏览器-计算指标：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Exception);

                        }
                    }
                }
            }
            catch
            {


            }
        }
      

    }

}
