/*
 * Keeps the stock pool grid of the analysis control and the DataTable behind it, held in
 * GridBindingSource, and runs indicator queries for the listed securities through
 * IndexDataService. Rows are added or removed here, and stockBlockDetails keeps one detail row for
 * each security code. Each query returns request IDs, and each ID is paired with a progress ID in
 * the static requests map. The completion and error callbacks close that progress and remove the
 * entry. Full queries gather their answers in allDataAcceptIndexHandle, while a single-indicator
 * answer is merged into a copy of the current table that then replaces it. UI follow-up work is
 * posted to the control's thread with BeginInvoke, and the event members only forward to private
 * delegate fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using WellaNia;
using WellaNia.XtraTreeList;
using WellaNia.XtraGrid;

using QuateMex;
using QuateMex.Util;
using QuateMex.Entity;
using QuateMex.DataService;

using LanraVel;

using ZenraBex;



namespace PelveNor.BaseControl
{
    public partial class AnalysisMainControl : UserControl,IndexDataCallBack
    {

        #region 从数据浏览器模块树右击菜单获取视图相关方法

        /// <summary>
        /// Loads a saved module file and applies it to this control through UseModuleUserInfo. The
        /// path is the model's relative Path under an AnalysisModule folder in App.MdataDir.
        /// </summary>
        public void EMAnalysisModuleTreeDoubleClick(AnalysisModuleModel emAnalysisModuleModel)
        {
            string MyModulePath = App.MdataDir + "AnalysisModule\\" + emAnalysisModuleModel.Path;
            if (File.Exists(MyModulePath))
            {
                // If the reader returns null, or the file was not found above, the control is left
                // as it was.
                AnalysisModuleUserInfo analyModelUser = Utils.SerializeFormatHelper.ToReadUserModule(MyModulePath);
                if (analyModelUser != null)
                {
                    UseModuleUserInfo(analyModelUser);
                }
            }
        }
        #endregion

        #region methods



        void initGridCountColumn()
        {
            // The columns to drop are collected first and removed in a second loop. Removing by
            // index inside the first loop would shift the remaining columns and skip some. Index 0
            // is never collected, so the first count column survives: with 4 columns, indices 1 to
            // 3 go and column 0 stays.
            List<GridColumn> cols = new List<GridColumn>();
            for (int i = 1; i < gvGridCount.Columns.Count; i++)
            {
                cols.Add(gvGridCount.Columns[i]);
            }

            for (int i = 0; i < cols.Count; i++)
            {
                gvGridCount.Columns.Remove(cols[i]);
            }

            // Rebuilds the count columns from the stock pool view. The first three pool columns
            // are skipped, and so is any column whose caption is "CAPTION"; each other column gets
            // a matching column from CreateAccountColumn.
            for (int j = 0; j < gvStockPool.Columns.Count; j++)
            {
                GridColumn col = gvStockPool.Columns[j];
                if (j < 3)
                {
                    continue;
                }
                if (col.Caption != "CAPTION")
                {
                    CreateAccountColumn(col);
                }
            }
        }


        /// <summary>
        /// 加股票池中的标的
        /// </summary>
        /// <param name="securityCode"></param>
        /// <param name="securityShortName"></param>
        public void AddSecurityCode(string securityCode,string securityShortName,string innerCode,string marketType)
        {
            // The grid is bound to GridBindingSource the first time a security is added to an
            // unbound view.
            if (gvStockPool.DataSource == null)
            {
                gcStockPool.DataSource = GridBindingSource;
            }

            // The codes already in the first column are read from a copy of the table, which is
            // disposed straight away. A code that is already listed adds no second row.
            DataTable tableCopy = GridBindingSource.Copy();
            List<string> StockList = new List<string>();
            for (int i = 0; i < tableCopy.Rows.Count; i++)
            {
                StockList.Add(tableCopy.Rows[i][0].ToString());
            }
            tableCopy.Dispose();

            if (!StockList.Contains(securityCode))
            {
                // BeginDataUpdate and EndDataUpdate bracket the row insert, so the view redraws
                // once after the row is in place.
                gvStockPool.BeginDataUpdate();
                DataRow newStock = GridBindingSource.NewRow();
                newStock[0] = securityCode;
                newStock[1] = securityShortName;
                // The third column is set to the string "True", not to a boolean value.
                newStock[2] = "True";

                // The detail row keeps the inner code and market type for this security and is
                // stored only in the dictionary, keyed by code. It is built from a new four-column
                // table so it has the right schema, but it is never added to that table. An
                // existing entry for the code is kept as it is.
                if (!stockBlockDetails.ContainsKey(securityCode))
                {
                    DataTable dt = new DataTable();
                    dt.Columns.Add("SECURITYCODE", typeof(System.String));
                    dt.Columns.Add("SECURITYSHORTNAME", typeof(System.String));
                    dt.Columns.Add("PUBLISHCODE", typeof(System.String));
                    dt.Columns.Add("CATEGORYCODE", typeof(System.String));

                    DataRow r = dt.NewRow();
                    r[0] = securityCode;
                    r[1] = securityShortName;
                    r[2] = innerCode;
                    r[3] = marketType;
                    stockBlockDetails.Add(securityCode, r);
                }
                GridBindingSource.Rows.Add(newStock);
                // AcceptChanges marks the new row as unchanged, so it does not count as a pending
                // insert.
                GridBindingSource.AcceptChanges();
                gvStockPool.EndDataUpdate();

                // Account data is refreshed only when a new row was actually added.
                this.AsyncReflashAccountData();
            }

            // Focus moves to the last row in both cases, so adding a code that is already listed
            // still focuses the last row.
            gvStockPool.FocusedRowHandle = gvStockPool.RowCount - 1;
            StockList.Clear();
        }

        /// <summary>
        /// 指标数据被接收完时调用
        /// </summary>
        /// <param name="requestID"></param>
        public void AfterReceiveIndexData(int requestID)
        {
            
        }



        /// <summary>
        /// Queries one indicator for all listed securities, and only after SearchAllIndex has
        /// cleared IsTheFirstSearch. Before that, the call does nothing. The request is built as a
        /// one-item DataTransPara list and sent with the get-all flag set to false. Its answer
        /// therefore takes the single-indicator merge path in GetIndexDataCompleted.
        /// </summary>
        public void SearchOneIndex(Indicator index)
        {
            if (!IsTheFirstSearch)
            {
                List<int> requests = new List<int>();

                List<DataTransPara> tmpList = new List<DataTransPara>();
                DataTransPara para = new DataTransPara();
                para.DataSourceEngName = index.DataSourceEngName;
                para.IndicatorParameters = index.ParaMeters;
                para.IndicatorList.Add(index);
                tmpList.Add(para);
                string securityCodeString = GetSecurityCodes();

                // GetIndexData fills the local requests list with the IDs it issued. Each ID is
                // then paired with a progress ID in the static map, which is shared by every
                // instance of this control. The map stays locked from the call on, so an answer
                // that comes back before the pair is written waits for it.
                lock (AnalysisMainControl.requests)
                {
                    IndexDataService.GetIndexData(tmpList, this, this.GetIndexType(), false, ref requests, securityCodeString);
                    if (requests.Count > 0)
                    {
                        for (int i = 0; i < requests.Count; i++)
                        {
                            int processID = -1;
                            // StartProgress hands back the new progress ID through the ref
                            // parameter.
                            CyriTo.TaskHelper.StartProgress(ref processID);

                            // The indexer overwrites any entry already stored under the same
                            // request ID.
                            AnalysisMainControl.requests[requests[i]] = processID;

                            //(Request,Process)
                        }
                    }
                }

                // Menu buttons are locked only if at least one request was issued; an empty result
                // leaves them as they were.
                if (requests.Count > 0)
                {
                    LockMenuBtn();
                }
            }
        }

        /// <summary>
        /// 查询所有的指标列
        /// </summary>
        public void SearchAllIndex()
        {
            // Clearing IsTheFirstSearch here is what lets SearchOneIndex run on later calls.
            if (IsTheFirstSearch)
            {
                IsTheFirstSearch = !IsTheFirstSearch;
            }
            List<int> requests = new List<int>();
            EnumIndicatorCategory type = GetIndexType();
            // The collecting handle is told the indicator type before any answers can arrive.
            this.allDataAcceptIndexHandle.IndexType = type;
            string securityCodeString = GetSecurityCodes();

            // DataTransParaList is rebuilt from CurrentIndexList, so the query covers every
            // current indicator column.
            ReFreshDataTransPara();

            // The answers come back on the query threads that GetIndexData starts; the map stays
            // locked until each request has its progress ID, so an early answer still closes it.
            lock (AnalysisMainControl.requests)
            {
                // The get-all flag is true here, so each answer is handed to
                // allDataAcceptIndexHandle and is not merged on its own.
                IndexDataService.GetIndexData(DataTransParaList, this, type, true, ref requests,securityCodeString);

                if (requests.Count > 0)
                {
                    for (int i = 0; i < requests.Count; i++)
                    {
                        int processID = -1;
                        CyriTo.TaskHelper.StartProgress(ref processID);

                        AnalysisMainControl.requests[requests[i]] = processID;
                    }
                }
            }

            if (requests.Count > 0)
            {
                // The handle's Requests list is replaced with this call's IDs, and CanSearchIndex
                // checks that list. If no request was issued, the handle keeps its earlier list.
                this.allDataAcceptIndexHandle.Requests = requests;
                LockMenuBtn();
            }
            // The handle is given a copy of the current table, so merging the answers does not
            // touch the table the grid is showing.
            this.allDataAcceptIndexHandle.AddBindingSource(GridBindingSource.Copy());
        }

        private void ReFreshDataTransPara()
        {
            // The list is cleared first, so parameter entries from an earlier search do not remain
            // when it is refilled.
            if (DataTransParaList.Count > 0) DataTransParaList.Clear();
            foreach (string s in CurrentIndexList.Keys)
            {
                InsertIntoFieldList(CurrentIndexList[s]);
            }
        }

        /// <summary>
        /// Joins the SECURITYCODE column into one comma-separated string. For example, rows 600000
        /// and 000001 give "600000,000001", because the trailing comma is removed. An empty table
        /// gives null rather than an empty string. A data source that is not a DataTable raises an
        /// exception, which is logged, and null is returned.
        /// </summary>
        private string GetSecurityCodes()
        {
            string securityCodeString = null;
            try
            {
                DataTable dt = gcStockPool.DataSource as DataTable;
                StringBuilder sb = new StringBuilder();
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append(dr["SECURITYCODE"].ToString());
                    sb.Append(",");
                }
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                    securityCodeString = sb.ToString();
                }
            }
            catch (Exception e)
            {
                LanraVel.LogWriter.Write("数据浏览器：",e.Message+Environment.NewLine+e.StackTrace,LogScope.View);
            }
            return securityCodeString;
        }

        /// <summary>
        /// 收到数据错误
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="requestID"></param>
        public void ShowIndexDataError(string msg,int requestID)
        {
            // The collecting handle is told to drop this request first, so a full query does not
            // wait for an answer that will not come.
            allDataAcceptIndexHandle.IgnoreIndexData(requestID);
            lock (AnalysisMainControl.requests)
            {
                if (AnalysisMainControl.requests.ContainsKey(requestID))
                {
                    // The failed request's progress is closed, the error text is shown against
                    // that progress ID, and the entry is removed. An unknown request ID skips all
                    // of this.
                    CyriTo.TaskHelper.CloseProgress(AnalysisMainControl.requests[requestID]);
                    CyriTo.TaskHelper.ShowWaste("数据浏览器查询" + requestID.ToString() + "发生错误" + "\r\n" + msg, AnalysisMainControl.requests[requestID]);
                    AnalysisMainControl.requests.Remove(requestID);

                    // The map is static, so the buttons unlock only when no request from any
                    // instance of this control is still pending.
                    if(AnalysisMainControl.requests.Count==0)
                    {
                        this.UnLockMenuBtn();
                    }
                }
            }
        }


        public bool CanSearchIndex
        {
            get
            {
                // Returns true only when the handle's current Requests list is empty. The lock is
                // taken on that list object, which SearchAllIndex replaces when it issues new
                // requests.
                lock (allDataAcceptIndexHandle.Requests)
                {
                    if (allDataAcceptIndexHandle.Requests.Count == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        #region 指标接收器
        /// <summary>
        /// 数据接收器
        /// </summary>
        /// <param name="accept">Index数据集</param>
        void AcceptAllIndexHandle_AcceptCallBackEvent(DataTable accept)
        {
            // Takes a complete result table for a full query and makes it the grid source. Nothing
            // is done once the control is disposed or before its window handle exists, because
            // BeginInvoke needs a handle.
            if (this.IsDisposed) return;
            if (!this.IsDisposed && this.IsHandleCreated)
            {
                // 锁定
                lock (this.GridBindingSource)
                {
                    // 清除已存在的
                    if (GridBindingSource != null)
                        GridBindingSource.Dispose();
                    // 复制一份
                    this.GridBindingSource = accept;

                    LogMerTable(accept);
                }
                // GetAllIndexCompleted runs later on the control's thread, after the table swap.
                this.BeginInvoke(new IndexDataEventHandler(GetAllIndexCompleted));
            }
        }
        #endregion
        
        #region 一个Index数据被反回来时
        /// <summary>
        /// 被调用BeginInvoke来实现
        /// </summary>
        /// <param name="gbd"></param>
        public void GetIndexDataCompleted(GridBindingData gbd)
        {
            // The progress entry for the request is closed at the end of the method in both
            // branches.
            if (this.IsDisposed) return;

            // Answers to a full query are only handed to the collecting handle here; the whole
            // table arrives later through AcceptAllIndexHandle_AcceptCallBackEvent.
            if (gbd.GetAll)
            {
                // 如果对所有指标进行查询，则插入查询到的数据
                this.allDataAcceptIndexHandle.InsertIndexData(gbd);
            }
            else
            {

                // 针对单一指标的执行方法
                lock (dataLock)
                {
                    // 现有的GridBinding
                    DataTable dtOldBind = null;
                    // 统计字段
                    List<string> currCountFields = new List<string>();
                    // The merge runs on a copy taken under the table lock, so the bound table is
                    // not changed while the merge is in progress.
                    lock (GridBindingSource)
                    {
                        dtOldBind = GridBindingSource.Copy();
                    }

                    if (gbd != null && gbd.GridBindingDataSet.Tables.Count > 0)
                    {
                        try
                        {
                            // Gathers the column numbers of the returned columns, leaving out the
                            // BONDCODE and SECURITYCODE key columns, so they can be recorded as
                            // count fields.
                            foreach (GridBindingHash hash in gbd.GridBindingHashList)
                            {
                                List<GridColumnUnit> colUnitList = hash.GridColumnUnitList;
                                for (int i = 0; i < colUnitList.Count; i++)
                                {
                                    GridColumnUnit currUnit = colUnitList[i];
                                    if (currUnit.FieldName != "BONDCODE" && currUnit.FieldName != "SECURITYCODE")
                                        lock (currCountFields)
                                        {
                                            currCountFields.Add(currUnit.ColumnNO);
                                        }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // On failure the error is logged and the method returns. This skips
                            // the merge, the table swap and the progress cleanup below.
                            LanraVel.LogWriter.Write("数据浏览器",e.Message+Environment.NewLine+e.StackTrace,LogScope.Error);
                            return;
                        }
                    }

                    // MergeIndexData writes the returned indicator data into the copy dtOldBind.
                    IndexDataService.MergeIndexData(gbd, dtOldBind, this.GetIndexType());


                    lock (this.GridBindingSource)
                    {
                        // The merged copy replaces the bound table, and the old table is disposed.
                        if (GridBindingSource != null)
                            GridBindingSource.Dispose();
                        GridBindingSource = dtOldBind;
                        LogMerTable(dtOldBind);
                    }

                    // 记录统计字段 
                    lock (countFields)
                    {
                        // New column numbers are appended without duplicates. For example,
                        // countFields {"C3"} plus {"C3","C4"} gives {"C3","C4"}.
                        for (int i = 0; i < currCountFields.Count; i++)
                        {
                            if (!countFields.Contains(currCountFields[i]))
                            {
                                countFields.Add(currCountFields[i]);
                            }
                        }
                    }


                    if (!this.IsDisposed && this.IsHandleCreated)
                    {
                        // The grid refresh for the single indicator is posted to the control's
                        // thread, and only while the control still has a live handle.
                        this.BeginInvoke(new IndexDataEventHandler(GetOneIndexDataOnceMoreComplete));
                    }
                }
            }

            lock (AnalysisMainControl.requests)
            {
                if (AnalysisMainControl.requests.ContainsKey(gbd.RequestID))
                {
                    CyriTo.TaskHelper.CloseProgress(AnalysisMainControl.requests[gbd.RequestID]);
                    CyriTo.TaskHelper.ShowWaste("数据浏览器数据处理" + gbd.RequestID.ToString(), AnalysisMainControl.requests[gbd.RequestID]);
                    AnalysisMainControl.requests.Remove(gbd.RequestID);
                }
            }
        }

        private void LogMerTable(DataTable dt)
        {
        }

        #endregion

        public void AddColumnInfo(GridColumn column, string caption, string captionHasParam)
        {
            // Entries are keyed by the column's field name, so a second call for the same field
            // replaces the earlier caption info.
            ColumnInfo ci = new ColumnInfo(column.FieldName, caption, captionHasParam);
            colInfos[column.FieldName] =ci;
        }

        #endregion


        #region 事件

        #region IIndexSelectWatchContainer 成员


        /// <summary>
        /// Each event below only adds handlers to, or removes them from, a private delegate field.
        /// Raising the event means invoking that field elsewhere in the class.
        /// </summary>
        [Description("点击事件"), Category("自定义事件")]
        public event EventHandler SelectedChangeHandler
        {
            add { _selectedChangeHandler += value; }
            remove { _selectedChangeHandler -= value; }
        }

        [Description("点击事件"), Category("自定义事件")]
        public event EventHandler MoreSelectedChangeHandler
        {
            add { _moreSelectedChangeHandler += value; }
            remove { _moreSelectedChangeHandler -= value; }
        }

        [Description("导出到EXCEL"), Category("自定义事件")]
        public event EventHandler ExportExcelHandler
        {
            add { _exportExcelHandler += value; }
            remove { _exportExcelHandler -= value; }
        }

        [Description("创建新的Sheet页事件"), Category("自定义事件")]
        public event EventHandler CreateNewSheetHandler
        {
            add { _createNewSheetHandler += value; }
            remove { _createNewSheetHandler -= value; }
        }

        [Description("双击数据行"), Category("自定义事件")]
        public event EventHandler DataRowDoubleClick
        {
            add { _rowDoubleClickHandler += value; }
            remove { _rowDoubleClickHandler -= value; }
        }

        [Description("双击数据行"), Category("自定义事件")]
        public event EventHandler NoOtherColumnHandler
        {
            add { _noOtherColumnHandler += value; }
            remove { _noOtherColumnHandler -= value; }
        }

        [Description("双击列头事件"), Category("自定义事件")]
        public event EventHandler GridViewDoubleClick
        {
            add { _doubleClickHandler += value; }
            remove { _doubleClickHandler -= value; }
        }

        [Description("当添加一列时发生"), Category("自定义事件")]
        public event EventHandler AfterAddColumn
        {
            add { _afterAddColumnHandler += value; }
            remove { _afterAddColumnHandler -= value; }
        }

        [Description("点击隐藏按钮事件"), Category("自定义事件")]
        public event EventHandler AfterChangeShowButtonClick
        {
            add { _afterChangeShowButtonHandler += value; }
            remove { _afterChangeShowButtonHandler -= value; }
        }

        [Description("清空指标事件"), Category("自定义事件")]
        public event EventHandler ClearIndexesColumnsEvent
        {
            add { _clearIndexesColumnsHandler += value; }
            remove { _clearIndexesColumnsHandler -= value; }
        }

        [Description("删除指标事件"), Category("自定义事件")]
        public event EventHandler DeleteIndexesColumnsEvent
        {
            add { _deleteIndexesColumnsHandler += value; }
            remove { _deleteIndexesColumnsHandler -= value; }
        }

        [Description("选中另存为板块事件"), Category("自定义事件")]
        public event EventHandler SelectedSaveToSectorEvent
        {
            add { _selectedSaveToSectorHandler += value; }
            remove { _selectedSaveToSectorHandler -= value; }
        }

        [Description("行选取改变事件"), Category("自定义事件")]
        public event EventHandler RowSelectedChangeEvent
        {
            add { _rowSelectedChangeHandler += value; }
            remove { _rowSelectedChangeHandler -= value; }
        }

        /// <summary>
        /// 批量修改参数
        /// </summary>
        [Description("批量修改参数"), Category("自定义事件")]
        public event PLModifyParams2 BtnPLModifyParamsClick
        {
            // This event uses the PLModifyParams2 delegate type instead of EventHandler, so its
            // handlers get that delegate's parameters.
            add { _btnPLModifyParamsHandler += value; }
            remove { _btnPLModifyParamsHandler -= value; }
        }

        #endregion

        #endregion

        #region 数据浏览新加

        /// <summary>
        /// 删除当前行
        /// </summary>
        public void DeleteCurrentRow()
        {
            // A focused row handle of -1 returns without deleting anything.
            int selectedRowHandle = gvStockPool.FocusedRowHandle;

            if (selectedRowHandle == -1)
            {
                return;
            }

            this.gvStockPool.DeleteRow(selectedRowHandle);

            // This assumes the view's data source is a DataView. Any exception from AcceptChanges
            // is ignored.
            try
            {
                (this.gvStockPool.DataSource as DataView).Table.AcceptChanges();
            }
            catch (Exception)
            {
                
                
            }
            BuildStatisticsInfos();

            // Account data is refreshed only when IsCalculation is set.
            if (IsCalculation)
            {
                this.AsyncReflashAccountData();
            }

            try
            {
                // If the deleted row was the last one, the row before it is selected. For example,
                // with 5 rows, deleting handle 4 leaves 4 rows, and row 3 is selected. Otherwise
                // the same handle is selected, which now holds the row that followed.
                if (selectedRowHandle == GridBindingSource.Rows.Count)
                {
                    this.gvStockPool.SelectRow(selectedRowHandle - 1);
                }
                else
                {
                    this.gvStockPool.SelectRow(selectedRowHandle);
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// 删除选中行
        /// </summary>
        public void DeleteSelectedRows()
        {
            try
            {
                int[] rows;
                // The delete, the reselection and the statistics rebuild all run under thisLock.
                // Any exception anywhere in the body ends the method silently.
                lock (thisLock)
                {
                    // The selected handles are read before the delete, because the handles shift
                    // once the rows are gone.
                    rows = gvStockPool.GetSelectedRows();

                    foreach (int i in rows)
                    {

                        // The first column holds the security code; the matching detail entry is
                        // removed along with the row.
                        String securityCode = gvStockPool.GetDataRow(i).ItemArray[0].ToString();
                        if (StockBlockDetails.ContainsKey(securityCode)) StockBlockDetails.Remove(securityCode);
                    }

                    this.gvStockPool.DeleteSelectedRows();

                    try
                    {
                        (this.gvStockPool.DataSource as DataView).Table.AcceptChanges();
                    }
                    catch (Exception)
                    {

                    }

                    if (gvStockPool.DataRowCount > 0)
                    {
                        if ((rows.Length > 0))
                        {
                            int selectedRow = rows[rows.Length - 1];
                            // The new selection is the last selected handle minus the number of
                            // deleted rows plus one. For example, deleting rows 2, 3 and 4 out of
                            // 10 gives 4 - 3 + 1 = 2, which now holds the former row 5.
                            selectedRow = selectedRow - rows.Length + 1;

                            // If the result is past the end, it is clamped to the last remaining
                            // row.
                            if (selectedRow >= gvStockPool.DataRowCount)
                            {
                                selectedRow = gvStockPool.DataRowCount - 1 >= 0 ? gvStockPool.DataRowCount - 1 : 0;
                            }

                            this.gvStockPool.SelectRow(selectedRow);
                        }
                    }

                    BuildStatisticsInfos();

                    if (IsCalculation)
                    {
                        this.AsyncReflashAccountData();
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// 删除选定的指标数据
        /// </summary>

        public void DelecteSelectedIndex()
        {
            // Removing the selected indicator columns is handled entirely by DeleteIndexColumn.
            this.DeleteIndexColumn();

        }


        /// <summary>
        /// 删除未选中行
        /// </summary>
        public void DeleteUnSelectedRows()
        {
            try
            {
                lock (thisLock)
                {
                    List<string> keptCodes = new List<string>();

                    // Clone copies the view table's schema with no rows, giving an empty table to
                    // fill with the rows that are kept.
                    DataTable dtS = ((gvStockPool.DataSource as DataView).ToTable()).Clone();

                    int[] rows = gvStockPool.GetSelectedRows();
                    foreach (int i in rows)
                    {
                        DataRow dr = dtS.NewRow();
                        // Each selected row's values are copied in, and its first-column code is
                        // recorded as kept.
                        dr.ItemArray = (gvStockPool.GetRow(i) as DataRowView).Row.ItemArray;
                        dtS.Rows.Add(dr);
                        keptCodes.Add(dr.ItemArray[0].ToString());
                    }

                    List<string> droppedCodes = new List<string>();
                    // Codes to drop are gathered first and removed in a second loop, because a
                    // dictionary cannot be changed while it is being enumerated.
                    foreach (string code in stockBlockDetails.Keys)
                    {
                        if (!keptCodes.Contains(code)) droppedCodes.Add(code);
                    }
                    foreach (string code in droppedCodes)
                    {
                        stockBlockDetails.Remove(code);
                    }

                    // The new table replaces GridBindingSource and is bound to the grid, which
                    // leaves only the previously selected rows.
                    this.GridBindingSource = dtS;

                    gcStockPool.DataSource = GridBindingSource;
                    if (gvStockPool.DataRowCount > 0)
                    {
                        // After rebinding, any selection is cleared and only the last row is
                        // selected.
                        int[] allRows = gvStockPool.GetSelectedRows();
                        if (allRows.Length > 0)
                        {
                            for (int i = 0; i < allRows.Length; i++)
                            {
                                gvStockPool.UnselectRow(allRows[i]);
                            }
                        }
                        this.gvStockPool.SelectRow(gvStockPool.DataRowCount - 1);
                    }

                    BuildStatisticsInfos();

                    if (IsCalculation)
                    {
                        this.AsyncReflashAccountData();
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// 取消选择
        /// </summary>
        public void CancelSelected()
        {
            // Unselects the block from the first to the last selected cell. For a scattered
            // selection, that block also covers any cells that lie between them.
            GridCell[] allCells = gvStockPool.GetSelectedCells();
            if (allCells != null)
                if (allCells.Length > 0)
                    gvStockPool.UnSelectCells(allCells[0], allCells[allCells.Length - 1]);

        }

        /// <summary>
        /// 修改参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnModifyParameter1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The work is done by GetModifyParameters.
            this.GetModifyParameters();
        }

        /// <summary>
        /// 获取选中股票
        /// </summary>
        /// <returns></returns>
        public IList<long> GetSelectedSector()
        {
            // Each selected row's SECURITYCODE is converted to Int64. If any code fails to
            // convert, the whole method returns null instead of a partial list.
            try
            {
                IList<long> selectedSector = new List<long>();

                int[] rows = gvStockPool.GetSelectedRows();
                foreach (int i in rows)
                {
                    DataRow dr = gvStockPool.GetDataRow(i);
                    selectedSector.Add(Convert.ToInt64(dr["SECURITYCODE"]));
                }
                return selectedSector;
            }
            catch
            {


            }
            return null;
        }

        /// <summary>
        /// 获取所有股票
        /// </summary>
        /// <returns></returns>
        public IList<long> GetAllSector()
        {
            // Follows the DataView's current order and filter. A data source that is not a
            // DataView gives an empty list, and conversion errors are not caught here.
            List<long> allSector = new List<long>();
            DataView view = this.gvStockPool.DataSource as DataView;
            if (view != null)
            {
                foreach (DataRowView dr in view)
                {
                    allSector.Add(Convert.ToInt64(dr["SECURITYCODE"]));
                }
            }

            return allSector;
        }

        /// <summary>
        /// 全选按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAllSelectBar1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpTcBar1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// 反选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUnSelectBar1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownTcBar1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// 批量修改参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnMoreModifyParams1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The work is done by ModifyAllParameters.
            this.ModifyAllParameters();
        }

        /// <summary>
        /// 删除指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteIndex1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// 清空指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearIndexes1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }
        #endregion
        #region properties

        /// <summary>
        /// 获取显示的数据
        /// [DataSetStruct] 数据组件维护的DataSet的数据进行了修改
        /// [DataTableStruct] 返回一个DataTable，该DataTable不会修改
        /// </summary>
        public DataTable IndexData
        {
            get
            {
                // Returns the table that is currently bound, not a copy. A later swap replaces the
                // field, so a reference kept by a caller still points to the earlier table.
                return this.GridBindingSource;
            }
        }

        public EnumIndicatorCategory IndexType
        {
            get
            {   
                //窗口模式指定了主成分数据
                string temp = "";
                // Reads "modType" from the URL parameters. A null dictionary or a missing key
                // passes an empty string to GetIndexType, and a value that is not a string passes
                // null.
                if (AnalysisUrlParameters != null && AnalysisUrlParameters.ContainsKey("modType"))
                {
                    temp = AnalysisUrlParameters["modType"] as string;
                }
                return PelveNor.StartService.AnalysisStartService.GetIndexType(temp);
            }
        }
        #endregion
    }

}
