/*
 * Handles mouse, click and selection events for the stock pool grid, and builds the indicator
 * columns shown in it. The mouse handlers use CalcHitInfo to find what was hit and act on it: a
 * cell in the third column flips that row's ISCHECKED field, the check-column header checks or
 * unchecks every row, a left click on an indicator header makes it the selected column, and a
 * right click raises menu callbacks. Row selection is kept in _selection, and the unbound check
 * column reads and writes it through IsRowSelected and SelectRow. TLDoubleClick turns an indicator
 * into a new column: it clones and registers the indicator, gives it a GUID key, and
 * InsertIntoGridControl then builds the column, mirrors it into gvGridCount and makes it the only
 * multi-selected column. After row changes, statistics are rebuilt and account data is refreshed
 * when IsCalculation is set.
 */
#region using
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using QuateMex.Entity;
using QuateMex.DataService;
using System.Collections;
using QuateMex.Util;
using ZenraBex;
using DevExpress.XtraGrid;
using System.Data;
using PelveNor.StartService;
using PelveNor.Utils;
using LordeRex.Entity;
using System.Collections.Generic;
using LanraVel;
using WellaNia;
using PriroVel;

using PelveNor;
using DevExpress.XtraTreeList;
using DevExpress.Data;
using CyriTo;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
#endregion
namespace PelveNor.BaseControl
{
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {
        #region 内部调整
        /// <summary>
        /// 当前鼠标点击的列
        /// </summary>
        GridHitInfo _mouseDownGi = null;
        #region 事件处理
        /// <summary>
        /// 此处给列purchCheck赋值和读取值，实现全选和单选功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvStockPool_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // Only the ISCHECKED unbound column is served here; the grid asks for its value when
            // drawing and pushes a value back when it changes, so the check state lives in
            // _selection rather than in the row data.
            if (object.ReferenceEquals(e.Column, ISCHECKED))
            {
                // On a read, the value reflects _selection through IsRowSelected, and a group row
                // counts as checked only when every row under it is checked. On a write, SelectRow
                // adds or removes the row and repaints.
                if (e.IsGetData)
                    e.Value = this.IsRowSelected(e.RowHandle);
                else
                    this.SelectRow(e.RowHandle, (bool)e.Value);
            }
        }

        /// <summary>
        /// Runs when the grid is given a whole new data source, so the record counts and the
        /// account data are rebuilt against the new rows.
        /// </summary>
        private void gvStockPool_DataSourceChanged(object sender, EventArgs e)
        {
            //整个数据源变化时重新统计记录条数
            BuildStatisticsInfos();
            AsyncReflashAccountData();
        }

        private void gvStockPool_MouseDown(object sender, MouseEventArgs e)
        {
            // The click point is turned into a hit descriptor; clicks that land on no column, such
            // as empty space, skip all the left-button handling below.
            GridHitInfo _GridHitInfo = this.gvStockPool.CalcHitInfo(new Point(e.X, e.Y));
            if (_GridHitInfo != null && _GridHitInfo.Column != null)
            { 
                if ((int)e.Button == (int)MouseButtons.Left)
                {
                    // Columns at index 0 to 2 are the fixed leading columns, so only index 3 and
                    // above can become the selected indicator column.
                    if (((ColumnView)gvStockPool).Columns.IndexOf(_GridHitInfo.Column) > 2)
                    {
                        SelectedColumn = _GridHitInfo.Column;
                    }

                    // With Ctrl held, the clicked column is toggled in the multi-selection.
                    // Without Ctrl, the multi-selection collapses to the single SelectedColumn,
                    // which may still be an earlier column if this click was on a fixed one.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        Ctrl_InsertIndexs(_GridHitInfo.Column);
                    }
                    else
                    {
                        if (this.SelectedColumnsList != null)
                        {
                            if (this.SelectedColumn != null)
                            {
                                this.SelectedColumnsList.Clear();
                                this.SelectedColumnsList.Add(this.SelectedColumn);
                            }
                        }
                    }
                }
                
                 // Index 2 is treated as the check column. The hit is kept in _mouseDownGi so that
                 // gvStockPool_SelectionChanged can tell that the following selection change came
                 // from this click and not forward it.
                 if (((ColumnView)gvStockPool).Columns.IndexOf(_GridHitInfo.Column) == 2 && e.Button == MouseButtons.Left) //单选
                 {
                     _mouseDownGi = _GridHitInfo;
                     DataTable _DataSource = gcStockPool.DataSource as DataTable;
                     if (_DataSource != null)
                     {
                         if (_GridHitInfo.InRowCell)
                         {
                             DataRow newRow = ((ColumnView)gvStockPool).GetDataRow(_GridHitInfo.RowHandle);
                             // Clicking a data cell flips ISCHECKED on the underlying DataRow; for
                             // example, False becomes True.
                             newRow["ISCHECKED"] = !Convert.ToBoolean(newRow["ISCHECKED"]);
                         }
                         else
                         {
                             // A hit on the ISCHECKED header, outside any row, switches between
                             // checking every row and unchecking every row.
                             if (!_GridHitInfo.InRow && object.ReferenceEquals(_GridHitInfo.Column, ISCHECKED))
                             {
                                 #region 更新实现方式：点击全选为全选，点击未全选为全选
                                 // If every row is checked, all of them are unchecked; otherwise
                                 // all of them are checked. For example, with 5 rows and 3
                                 // checked, the counts differ and all 5 become true.
                                 if (GetCheckedRowCount() == this.gvStockPool.RowCount)
                                 {
                                     foreach (DataRow dataRow in _DataSource.Rows)
                                     {
                                         dataRow["ISCHECKED"] = false;
                                     }
                                 }
                                 else
                                 {
                                     foreach (DataRow dataRow in _DataSource.Rows)
                                     {
                                         dataRow["ISCHECKED"] = true;
                                     }
                                 }
                                 #endregion
                             }
                         }

                         // Repaints, refreshes account data if calculation is on, and recounts, so
                         // the totals match the new check state.
                         Invalidate();
                         if (IsCalculation)
                         {
                             AsyncReflashAccountData();
                         }
                         BuildStatisticsInfos();
                     }
                 }
            }
            //右键出菜单
            if (e.Button == MouseButtons.Right)
            {
                if (_GridHitInfo != null)
                {
                    //BySectionsInfo调用
                    if (((ColumnView)gvStockPool).Columns.IndexOf(_GridHitInfo.Column) > 2)
                    {
                        // Only a right click on an indicator column different from _selectedColumn
                        // notifies the listener. The name passed is that of _selectedColumn,
                        // because the right-button path never reassigns it.
                        if (!object.ReferenceEquals(this._selectedColumn, _GridHitInfo.Column))
                        {
                            if (this._selectedChangeHandler != null)
                            {
                                _selectedChangeHandler(this._selectedColumn.Name, new EventArgs());
                            }
                        }
                    }
                    //右键本要后弹出菜单
                    if (_GridHitInfo.InRow)
                    {
                        // A right click inside a row asks the owner to show the row menu. The
                        // null-conditional call means nothing happens when no handler is set.
                        showGridMenuHandler?.Invoke(); 
                    }
                    else
                    {
                        if (_GridHitInfo.Column != null)
                        {
                            // Header menus depend on the Hashtable tag that InsertIntoGridControl
                            // attaches. Columns without such a tag, such as the fixed ones, show
                            // no menu.
                            Hashtable tab = _GridHitInfo.Column.Tag as Hashtable;
                            if (tab != null)
                            {
                                // HasParam picks between the parameter-editing header menu and the
                                // plain header menu.
                                if ((bool)tab["HasParam"])
                                    showHeaderParamHandler?.Invoke();
                                else
                                    showHeaderMenuHandler?.Invoke();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvStockPool_DoubleClick(object sender, EventArgs e)
        {
            // The grid raises DoubleClick with a DXMouseEventArgs, which carries the click
            // position used for the hit test.
            DevExpress.Utils.DXMouseEventArgs mouseArgs = e as DevExpress.Utils.DXMouseEventArgs;

            GridHitInfo _GridHitInfo = this.gvStockPool.CalcHitInfo(new Point(mouseArgs.X, mouseArgs.Y));
            if (_GridHitInfo != null && _GridHitInfo.Column != null)
            {
                if (_GridHitInfo.InRow)
                {
                      ShowFocusStockQuote();
                }
                else
                {
                    if (mouseArgs != null)
                    {
                        // A double click outside the header panel on a negative row handle selects
                        // every row.
                        if (!_GridHitInfo.InColumnPanel && _GridHitInfo.RowHandle < 0)
                        {
                            ((ColumnView)gvStockPool).SelectAll();
                        }
                    }
                    // Double clicks on indicator headers are passed on by column name. The three
                    // fixed columns named in IsNotFixedColumn are ignored.
                    if (IsNotFixedColumn(_GridHitInfo.Column.Name))
                    {
                        //焦点双击指标列时调赋值状态条
                        if (this._doubleClickHandler != null)
                        {
                            _doubleClickHandler(_GridHitInfo.Column.Name, e);
                        }
                    }
                 }
            }
        }
        /// <summary>
        /// 单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvStockPool_Click(object sender, EventArgs e)
        {
            // EventArgs carries no position, so the current cursor position is converted into grid
            // coordinates before the hit test.
            Point pt = this.gcStockPool.PointToClient(Control.MousePosition);
            GridHitInfo _GridHitInfo = this.gvStockPool.CalcHitInfo(pt);
            if (!_GridHitInfo.InColumnPanel && _GridHitInfo.RowHandle < 0)
            {
                ((ColumnView)gvStockPool).SelectAll();
            }
        }
        /// <summary>
        /// Does the work of a single or double click in one place. A clicks value of 1 sorts by the
        /// clicked header, 2 repeats the double-click routing of gvStockPool_DoubleClick, and any
        /// other value only runs the select-all check.
        /// </summary>
        private void DoClick(int clicks)
        {
            Point pt = this.gcStockPool.PointToClient(Control.MousePosition);
            GridHitInfo _GridHitInfo = this.gvStockPool.CalcHitInfo(pt);
            if (!_GridHitInfo.InColumnPanel && _GridHitInfo.RowHandle < 0)
            {
                ((ColumnView)gvStockPool).SelectAll();
            }
            if (clicks == 1)
            {
                // Sorting is exclusive: every other column's sort is cleared, so the grid is
                // ordered by at most the clicked column.
                if (_GridHitInfo.InColumnPanel && _GridHitInfo.Column != null)
                {
                    foreach (GridColumn gc in ((ColumnView)this.gvStockPool).Columns)
                    {
                        if (!_GridHitInfo.Column.Name.Equals(gc.Name))
                        {
                            gc.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                        }
                    }
                    // The sort cycles None, then Ascending, then Descending, then back to
                    // Ascending, so a sort, once set, is never cleared by clicking.
                    if (_GridHitInfo.Column.SortOrder == DevExpress.Data.ColumnSortOrder.None)
                    {
                        _GridHitInfo.Column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    }
                    else if (_GridHitInfo.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
                    {
                        _GridHitInfo.Column.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                    }
                    else if (_GridHitInfo.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
                    {
                        _GridHitInfo.Column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    }
                }
            }
            else if (clicks == 2)
            {
                // For a double click, a click inside a row opens the quote for the focused stock.
                // A click on an indicator header calls _doubleClickHandler with a synthesized
                // left-button, two-click event at the cursor point.
                if (_GridHitInfo != null && _GridHitInfo.Column != null)
                {
                    if (_GridHitInfo.InRow)
                    {
                        ShowFocusStockQuote();
                    }
                    else
                    {
                        if (IsNotFixedColumn(_GridHitInfo.Column.Name))
                        {
                            if (this._doubleClickHandler != null)
                            {
                                // Mouse arguments are built here because this path has no real
                                // mouse event, so the handler receives the same event type as it
                                // does from gvStockPool_DoubleClick.
                                DevExpress.Utils.DXMouseEventArgs mouseArgs = new DevExpress.Utils.DXMouseEventArgs(MouseButtons.Left, 2, pt.X, pt.Y, 0);
                                _doubleClickHandler(_GridHitInfo.Column.Name, mouseArgs);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 选择行变化时的处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvStockPool_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            //选择多行
            int[] ary = ((ColumnView)gvStockPool).GetSelectedRows();
            // When more than one row is selected, each selected handle is selected again.
            if (ary.Length > 1)//选择了一行以上
            {
                foreach (int h in ary)
                {
                    ((ColumnView)gvStockPool).SelectRow(h);
                }
            }
            // Forwarding happens only for the focused view, so events from other views are not
            // passed to the owner.
            if (((GridView)sender).IsFocusedView)
            {

                // More than three columns means at least one indicator column exists beyond the
                // fixed ones. Without one, nothing is forwarded.
                if (((ColumnView)gvStockPool).Columns.Count > 3)//去除最左列后还有其它相关列
                {
                    //传递并设置选择行changegvStockPool.SelectedRowsCount
                    if (_rowSelectedChangeHandler != null)
                    {
                        // The selection change caused by a check-column mouse-down is consumed
                        // once: _mouseDownGi is cleared and the method returns before forwarding
                        // and before BuildStatisticsInfos.
                        if (this._mouseDownGi != null)
                        {
                            if (this._mouseDownGi.Column.FieldName == "ISCHECKED")
                            {
                                this._mouseDownGi = null;
                                return;
                            }
                        }
                        int[] selectRowHandle = ((ColumnView)gvStockPool).GetSelectedRows();
                        DataTable dtDataSource = gcStockPool.DataSource as DataTable;
                        if (dtDataSource != null)
                        {
                            // Copy followed by Rows.Clear keeps the table schema with no rows.
                            // ImportRow then adds a copy of each selected row, so the listener
                            // gets a separate table and the grid's own rows are untouched.
                            DataTable selectedDataTable = dtDataSource.Copy();
                            selectedDataTable.Rows.Clear();
                            foreach (int r in selectRowHandle)
                            {
                                selectedDataTable.ImportRow(((ColumnView)gvStockPool).GetDataRow(r));
                            }
                            // The listener receives only the selected rows, in the order
                            // GetSelectedRows returns them.
                            _rowSelectedChangeHandler(selectedDataTable, e);
                        }
                    }
                }
                // Statistics are rebuilt on every focused-view selection change, even when no
                // listener is set.
                BuildStatisticsInfos();
            }
        }

        #endregion
        #region 菜单响应函数
        /// <summary>
        /// Each menu action below changes the rows first, then recounts, and then refreshes account
        /// data only when IsCalculation is true.
        /// </summary>
        public void btnSelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SelectAllRows();
            BuildStatisticsInfos();
            if (IsCalculation)
            {
                AsyncReflashAccountData();
            }
        }

        public void btnUnselectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UnselectAllRows();
            BuildStatisticsInfos();
            if (IsCalculation)
            {
                AsyncReflashAccountData();
            }
        }

        public void btnDeleteSelectItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteSelectedRows();
            BuildStatisticsInfos();
            if (IsCalculation)
            {
                AsyncReflashAccountData();
            }
        }

        public void btnDeleteUnSelectedItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteUnSelectedRows();
            BuildStatisticsInfos();
            if (IsCalculation)
            {
                AsyncReflashAccountData();
            }
        }

        /// <summary>
        /// Clearing the grid skips the recount and refresh done by the other menu actions.
        /// </summary>
        public void btnClearAllItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ClearGridData();
        }

        #endregion
        /// <summary>
        /// 当前节点双击菜单：行业版块
        /// 只负责绑定数据
        /// </summary>
        /// <param name="data">绑定数据源table</param>
        /// <param name="industryCategory">一级行业名称</param>
        public void BlockTreeDoubleClick(DataTable data, BlockSectorEntity industryCategory)
        {   
            // A schema-only copy of the incoming table is saved before the null check, so it is
            // updated even when no category is given.
            dtOrginalBlockStructure = data.Clone();
            if (industryCategory == null)
                return;

            if (this.GridBindingSource != null)
            {
                GridBindingSource.Clear();
            }
            try
            {
                // Codes are extracted and the block is bound before the table reaches the grid.
                GetStockCodeAndPublishCode(data);
                this.BindingBlockToGrid(data);

                this.MainGrid.BeginUpdate();
                // If the grid already has a source, the new rows are merged into it; otherwise the
                // incoming table itself becomes the grid source. Both happen inside
                // BeginUpdate/EndUpdate so the grid redraws once.
                if (this.gcStockPool.DataSource != null)
                {
                    GridBindingSource.Merge(data);
                }
                else
                {
                    this.GridBindingSource = data;
                    gcStockPool.DataSource = this.GridBindingSource;
                }
                this.MainGrid.EndUpdate();
                BuildStatisticsInfos();
            }
            catch (Exception exception)
            {
                // Failures are logged as two entries, the message and the stack trace, and are not
                // rethrown, so the grid keeps whatever state it reached.
                LanraVel.LogWriter.Write("数据浏览器", exception.Message, LogScope.Error);
                LanraVel.LogWriter.Write("数据浏览器", exception.StackTrace, LogScope.Error);
            }
        }
        /// <summary>
        /// Returns false only for the three fixed column names SECURITYCODE, SECURITYSHORTNAME and
        /// ISCHECKED. Every other name counts as an indicator column.
        /// </summary>
        private static bool IsNotFixedColumn(string columnName)
        {
            if (columnName == "SECURITYCODE" || columnName =="SECURITYSHORTNAME" || columnName == "ISCHECKED" )
            {
                return false;
            }
            else
                return true;
        }
        #endregion
        #region 多指标加工选中
        /// <summary>
        /// Toggles a column in SelectedColumnsList. A removed column's header goes back to
        /// DefaultColor, and every column still in the list is painted red.
        /// </summary>
        public void Ctrl_InsertIndexs(GridColumn gcolumn)
        {
            bool bRefresh = false;
            if (SelectedColumnsList.Contains(gcolumn))
            {
                SelectedColumnsList.Remove(gcolumn);
                gcolumn.AppearanceHeader.ForeColor = DefaultColor;
                bRefresh = true;
            }
            else
            {
                SelectedColumnsList.Add(gcolumn);
                bRefresh = true;
            }
            // The listener receives the names of all columns still selected, in list order, with
            // null event args.
            IList<string> lstIndexName = new List<string>();
            foreach (GridColumn temColumn in SelectedColumnsList)
            {
                temColumn.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
                lstIndexName.Add(temColumn.Name);
            }
            // Both branches above set bRefresh, so the listener is notified on every call when it
            // is set.
            if (bRefresh)
            {
                if (this._moreSelectedChangeHandler != null)
                {
                    _moreSelectedChangeHandler(lstIndexName, null);
                }
            }
        }

        #endregion
        #region 排序方法
        /// <summary>
        /// Sorts the list in place in ascending numeric order with a pairwise exchange sort and
        /// returns the same instance. For example, [3, 1, 2] becomes [1, 3, 2] and then [1, 2, 3].
        /// </summary>
        private static ArrayList SortList(ArrayList alist)
        {
            for (int i = 0; i < alist.Count - 1; i++)
                for (int j = i + 1; j < alist.Count; j++)
                    if (System.Convert.ToDouble(alist[i]) > System.Convert.ToDouble(alist[j]))
                    {
                        // The element moved into position j is stored as a double, so swapped
                        // items change type while untouched ones keep theirs.
                        double tempindex = System.Convert.ToDouble(alist[i]);
                        alist[i] = alist[j];
                        alist[j] = tempindex;
                    }
            return alist;
        }
        #endregion
        #region 刚还原过
        /// <summary>
        /// 配置客户端保存个性化指标列表
        /// </summary>
        /// <returns></returns>
        public List<Indicator> GetIndicators()
        {
            List<Indicator> mylist = new List<Indicator>();
            // Starts at index 3 to skip the fixed columns, and follows the Columns collection
            // order, not the on-screen order. Columns whose tag has no IndicatorObj are skipped.
            for (int i = 3; i < ((ColumnView)gvStockPool).Columns.Count; i++)
            {
                GridColumn column = ((ColumnView)gvStockPool).Columns[i];
                Hashtable tag = column.Tag as Hashtable;
                if (tag != null && tag["IndicatorObj"] != null)
                {
                    Indicator id = tag["IndicatorObj"] as Indicator;
                    mylist.Add(id);
                }
            }
            return mylist;
        }
        #endregion
        #region IndexDataCallBack 成员
        /// <summary>
        /// Counts data rows only; group rows are not included.
        /// </summary>
        public int GetBlockCount()
        {
            return ((ColumnView)gvStockPool).DataRowCount;
        }
        #endregion
        /// <summary>
        /// Recursive: a group is selected only if every data row under it, through nested groups,
        /// is selected. A group with no children returns true.
        /// </summary>
        public bool IsGroupRowSelected(int rowHandle)
        {
            for (int i = 0; i < gvStockPool.GetChildRowCount(rowHandle); i++)
            {
                int childRowHandle = gvStockPool.GetChildRowHandle(rowHandle, i);
                if (gvStockPool.IsGroupRow(childRowHandle))
                {
                    if (!this.IsGroupRowSelected(childRowHandle)) return false;
                }
                else
                    if (!this.IsRowSelected(childRowHandle)) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns -1 when the row object is not in _selection, which IsRowSelected reads as not
        /// selected.
        /// </summary>
        public int GetSelectedIndex(object row)
        {
            return this._selection.IndexOf(row);
        }
        /// <summary>
        /// Selection is tracked by row object, not by handle, so it follows a row when sorting or
        /// grouping changes its handle.
        /// </summary>
        public bool IsRowSelected(int rowHandle)
        {
            if (gvStockPool.IsGroupRow(rowHandle))
                return this.IsGroupRowSelected(rowHandle);
            object row = ((ColumnView)gvStockPool).GetRow(rowHandle);
            return (this.GetSelectedIndex(row) != -1);
        }
        
        /// <summary>
        /// Keeps _selectedColValue alongside _selection by recording the string form of the row's
        /// ISCHECKED cell; the remove step takes away one matching string.
        /// </summary>
        private void AddSelectRowColumnValue(int rowHandle)
        {
            this._selectedColValue.Add(((ColumnView)gvStockPool).GetRowCellValue(rowHandle, "ISCHECKED").ToString());
        }

        private void RemoveSelectRowColumnValue(int rowHandle)
        {
            this._selectedColValue.Remove(((ColumnView)gvStockPool).GetRowCellValue(rowHandle, "ISCHECKED").ToString());
        }

        /// <summary>
        /// The early return when the row is already in the requested state keeps _selection and
        /// _selectedColValue free of duplicate adds and unmatched removes.
        /// </summary>
        private void SelectRow(int rowHandle, bool select, bool invalidate)
        {
            if (this.IsRowSelected(rowHandle) == select) return;
            object row = ((ColumnView)gvStockPool).GetRow(rowHandle);
            if (select)
            {
                this._selection.Add(row);
                AddSelectRowColumnValue(rowHandle);
            }
            else
            {
                this._selection.Remove(row);
                RemoveSelectRowColumnValue(rowHandle);
            }
            if (invalidate)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// The public overload always repaints after a change.
        /// </summary>
        public void SelectRow(int rowHandle, bool select)
        {
            this.SelectRow(rowHandle, select, true);
        }

        #region 树表控件的双击事件

        /// <summary>
        /// 将从树表控件中双击的指标在指标列表中进行显示
        /// </summary>
        /// <param name="indicator">双击的指标实体类</param>
        /// <param name="checkDuplicate">检查是否可以在指标列表中重复显示</param>
        public void TLDoubleClick(Indicator indicator, bool checkDuplicate)
        {
            // Exceptions are logged as a warning and swallowed, so a failed insert leaves any
            // columns added before the failure in place.
            try
            {
                if (checkDuplicate)
                {
                    //当配置成无重复时才判断
                    foreach (GridColumn gridColumn in ((ColumnView)gvStockPool).Columns)
                    {
                        if (gridColumn.Name == indicator.IndicatorCode)
                        {
                            return;
                        }
                    }
                }
                // The duplicate check runs first, so a duplicate returns before CanSearchIndex is
                // looked at. Either way, no column is added.
                if (!CanSearchIndex)
                {
                    return;
                }
                // A clone is used so the tree's own indicator is not changed. InsertIntoFieldList
                // may add the clone to DataTransParaList before it gets its NO.
                CurrentIndex = indicator.Clone() as Indicator;
                CurrentIndex = InsertIntoFieldList(CurrentIndex);
                // A new GUID becomes the NO. It is later used as the column's FieldName, so the
                // same indicator can be added more than once under separate keys. The
                // DataTransParaList entry sees this NO because it holds the same object.
                CurrentIndex.NO = GUIDHelper.Instance.GetGuid().ToString();
                if (!CurrentIndexList.ContainsKey(CurrentIndex.NO))
                {
                    CurrentIndexList.Add(CurrentIndex.NO, CurrentIndex);
                }
                string fieldName = CurrentIndex.FieldName;
                string caption = CurrentIndex.IndicatorName;

                string paraMeters = CurrentIndex.ParaMeters;
                string dataSourceEngName = CurrentIndex.DataSourceEngName;
                string formatString = CurrentIndex.ShowFormat == null ? "" : CurrentIndex.ShowFormat;

                // The parameter caption uses "\r\n" as its separator, so the header can span
                // several lines; its measured height and width size the column.
                string captionHasParam = indexParaService.GetParaCaption(CurrentIndex, "\r\n");
                // In the call below, showcolumn (always false) fills the canCalc slot and canCalc
                // fills the hasParam slot. So columns added here never add to cbbEditBox, and
                // their HasParam tag is true exactly when ParaMeters is non-empty.
                bool showcolumn = false;
                bool canCalc = paraMeters == "" ? false : true;
                // The width gets 10 pixels of padding beyond the measured caption text.
                int h = ToolBarHelper.GetStringHeight(CreateGraphics(), gcStockPool.Font, captionHasParam);
                int w = ToolBarHelper.GetStringLength(CreateGraphics(), gcStockPool.Font, captionHasParam)+10;
                InsertIntoGridControl(CurrentIndex, caption, captionHasParam, fieldName, captionHasParam, showcolumn, canCalc, formatString, w, h);
                SearchOneIndex(CurrentIndex);
            }
            catch (Exception ex)
            {
                LogWriter.Write("插入指标树：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Warning);
                return;
            }

        }

        public EnumIndicatorCategory GetIndexType()
        {
            return AnalysisStartService.GetIndexType((analysisMainForm != null ? analysisMainForm.AnalysisUrlParameters : AnalysisUrlParameters)["modType"].ToString());
        }
        #endregion
        #region 插入新列
        /// <summary>
        /// 往GridControl里面插入一列
        /// </summary>
        /// <param name="fieldName">数据库中所对应的列名（唯一标识）</param>
        /// <param name="caption">用来显示的列名</param>
        /// <param name="canCalc">是否可以加工，会用来更改</param>
        /// <param name="hasParam">是否有加工编辑说明，如果有编辑则为True，否则为False</param>
        private void InsertIntoGridControl(Indicator indicator, string caption, string captionHasParam, string fieldName, string cmbStr, bool canCalc, bool hasParam, string formatString, int w, int h)
        {
            
            // A format containing "yyyy/MM/dd" is dropped, so the column falls back to the
            // type-based formatting below, which gives dates as yyyy-MM-dd.
            if (formatString.Contains("yyyy/MM/dd"))
            {
                formatString = null;
            }
            ((ColumnView)gvStockPool).BeginUpdate();
            #region 创建新列
            GridColumn gc = new GridColumn();

            // When showParameter is true, the header shows the plain caption; otherwise it shows
            // the multi-line caption with parameters.
            if (showParameter)
            {
                gc.Caption = caption;
            }
            else
            {
                gc.Caption = captionHasParam;
            }
            if (caption != null)
            {
                // The column chooser shows the caption on one line, with line breaks turned into
                // spaces.
                gc.CustomizationCaption = caption.Replace("\r\n", " "); ;
            }

            // The grid field is the indicator's GUID NO, so each inserted column binds to its own
            // data field. The indicator's FieldName is filled from it only when it has none.
            gc.FieldName = indicator.NO;
            if (indicator.FieldName == null)
            {
                indicator.FieldName = gc.FieldName;
            }

            gc.Width = w;
            gc.OptionsColumn.AllowEdit = false;
            gc.OptionsColumn.AllowMove = true;
            // The Name normally equals the FieldName. It switches to the indicator NO only when
            // the field is BONDCODE for bond modules or SECURITYCODE otherwise, which keeps the
            // Name distinct from the fixed code column.
            if (GetIndexType() == EnumIndicatorCategory.BOND)
            {
                if (gc.FieldName == "BONDCODE")
                {
                    gc.Name = indicator.NO;
                }
                else
                {
                    gc.Name = gc.FieldName;
                }
            }
            else
            {
                if (gc.FieldName == "SECURITYCODE")
                {
                    gc.Name = indicator.NO;
                }
                else
                {
                    gc.Name = gc.FieldName;
                }
            }
            ((ColumnView)gvStockPool).Columns.Add(gc);
            // Setting VisibleIndex to the current visible count appends the column at the right
            // edge.
            gc.VisibleIndex = ((ColumnView)gvStockPool).VisibleColumns.Count;
            gc.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            // Headers are always centered vertically, but centered horizontally only for
            // indicators without parameters.
            if (indicator.ParaMeters == null || indicator.ParaMeters.Length == 0)
            {
                gc.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            }

            #region 支持格式化
            // A JSON format description takes priority. Its Type is mapped through FormatHelper
            // and its Value becomes the format string. If it deserializes to null, no format is
            // set at all, not even the type fallback.
            if (formatString != null && formatString.Length > 0 && formatString != "null")
            {
                LanraVel.FormatType formatType = LanraVel.JSONHelper.DeserializeObject<LanraVel.FormatType>(formatString);
                if (formatType != null)
                {
                    gc.DisplayFormat.FormatType = new FormatHelper()[formatType.Type];
                    gc.DisplayFormat.FormatString = formatType.Value;
                }
            }
            else //若无格式化信息则采用数据库字典里的类型
            {
                if (indicator.IndDataType != null)
                {
                    // Without JSON formatting, the declared data type chooses the display format.
                    // Types not listed keep the grid default.
                    switch (indicator.IndDataType.ToUpper())
                    {
                        case "LONG":
                            gc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            // Whole numbers are shown with thousands separators; for example,
                            // 1234567 displays as 1,234,567.
                            gc.DisplayFormat.FormatString = "#,##0";
                            break;
                        case "DECIMAL":
                            gc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            // Decimals are shown with four fixed places; for example, 1234.5
                            // displays as 1,234.5000.
                            gc.DisplayFormat.FormatString = "#,##0.0000";
                            break;
                        case "STRING":
                            // Strings get a Custom format type only when UintType is not -1, and
                            // no format string is set.
                            if (indicator.UintType != -1 && indicator.UintType.ToString().Length > 0)
                            {
                                gc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                            }
                            break;
                        case "DATETIME":
                            gc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                            gc.DisplayFormat.FormatString = "yyyy-MM-dd";
                            break;
                    }
                }
            }
            #endregion

            // This tag is read back elsewhere: HasParam picks the right-click header menu and
            // IndicatorObj feeds GetIndicators.
            Hashtable tab = new Hashtable();
            tab["CanCalc"] = canCalc;
            tab["HasParam"] = hasParam;
            tab["IndicatorObj"] = indicator;
            gc.Tag = tab;
           
            // _heightMax keeps the tallest header height measured so far.
            if (this._heightMax < h)
                this._heightMax = h;
            SelectedColumn = gc;
            // Column info and the matching gvGridCount column are created before EndUpdate, so
            // both grids change in one update.
            AddColumnInfo(gc, caption, captionHasParam);
            CreateAccountColumn(gc, indicator.NO, w);
            #endregion
            ((ColumnView)gvStockPool).EndUpdate();
            ((ColumnView)gvStockPool).FocusedColumn = gc;
            if (canCalc)
            {
                //加工插个newIndexName+Count ,实际为Index加工费名称cmbStr
                cbbEditBox.Properties.Items.Add(cmbStr);
            }
            //向cmbSCondition插入新的算法下拉菜单
            ChangeColumn();
            // Clearing first and then toggling the new column makes it the only multi-selected
            // column, painted red, and notifies the listener.
            SelectedColumnsList.Clear();
            Ctrl_InsertIndexs(gc);
            InitWeightedFactorList();
        }

        /// <summary>
        /// Gives the column a pop-up memo editor of 250 by 150 pixels for long text and makes the
        /// column read-only. The editor is added to the grid's repository before the column uses
        /// it.
        /// </summary>
        private void SetBigTextFormat(GridColumn gc)
        {
            RepositoryItemMemoExEdit pRepositoryItemMemoExEdit = new RepositoryItemMemoExEdit();
            pRepositoryItemMemoExEdit.AutoHeight = false;
            pRepositoryItemMemoExEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            pRepositoryItemMemoExEdit.Name = "repositoryItemMemoExEdit";
            pRepositoryItemMemoExEdit.PopupFormSize = new System.Drawing.Size(250, 150);
            gc.OptionsColumn.ReadOnly = true;


            pRepositoryItemMemoExEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
           
            gvStockPool.GridControl.RepositoryItems.Add(pRepositoryItemMemoExEdit);
            gc.ColumnEdit = pRepositoryItemMemoExEdit;
        }
        /// <summary>
        /// 样板列
        /// </summary>
        /// <param name="gc"></param>
        private void CreateAccountColumn(GridColumn gc)
        {
            // Mirrors a main-grid column into gvGridCount with the same field and display format,
            // so the two grids line up column for column. Mirrored columns cannot be focused,
            // edited, moved or sorted.
            gvGridCount.BeginUpdate();

            GridColumn newGc = new GridColumn();
            newGc.FieldName = gc.FieldName;
            newGc.Width = gc.Width;
            newGc.VisibleIndex = gvGridCount.VisibleColumns.Count;
            newGc.OptionsColumn.AllowFocus = false;
            newGc.OptionsColumn.AllowEdit = false;
            newGc.OptionsColumn.AllowMove = false;
            newGc.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            newGc.OptionsColumn.AllowSort = DefaultBoolean.False;
            newGc.Name = gc.FieldName;
            newGc.DisplayFormat.FormatType = gc.DisplayFormat.FormatType;
            newGc.DisplayFormat.FormatString = gc.DisplayFormat.FormatString;
            gvGridCount.Columns.Add(newGc);
            // After adding, the column named "NO" is removed from the count grid whenever a column
            // bound to field NO exists.
            if (gvGridCount.Columns.ColumnByFieldName("NO") != null)
                gvGridCount.Columns.Remove(gvGridCount.Columns.ColumnByName("NO"));
            gvGridCount.EndUpdate();
        }
        /// <summary>
        /// Same mirroring, but with an explicit width and name and a centered header;
        /// InsertIntoGridControl passes the indicator NO as the name and the measured width.
        /// </summary>
        private void CreateAccountColumn(GridColumn gridColumn, string columnName, int w)
        {
            gvGridCount.BeginUpdate();
            GridColumn newGc = new GridColumn();
            newGc.FieldName = gridColumn.FieldName;
            newGc.Width = w;
            newGc.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            newGc.VisibleIndex = gvGridCount.VisibleColumns.Count;
            newGc.OptionsColumn.AllowFocus = false;
            newGc.OptionsColumn.AllowEdit = false;
            newGc.OptionsColumn.AllowMove = false;
            newGc.OptionsColumn.AllowSort = DefaultBoolean.False;
            newGc.Name = columnName;
            newGc.DisplayFormat.FormatType = gridColumn.DisplayFormat.FormatType;
            newGc.DisplayFormat.FormatString = gridColumn.DisplayFormat.FormatString;
            gvGridCount.Columns.Add(newGc);
            if (gvGridCount.Columns.ColumnByFieldName("NO") != null)
                gvGridCount.Columns.Remove(gvGridCount.Columns.ColumnByName("NO"));
            gvGridCount.EndUpdate();
        }
        /// <summary>
        /// 更改指标参数后修改相应的列表
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="newParamters"></param>
        /// <returns></returns>
        private Indicator ModifyIndicatorList(Indicator indicator, string newParamters, UnitCodeItem unitCodeItem)
        {
            return ModifyIndicatorDetails(indicator, newParamters, unitCodeItem);
        }
        /// <summary>
        /// 更改指标参数后修改相应的列表信息
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="newParamters"></param>
        /// <returns></returns>
        private Indicator ModifyIndicatorDetails(Indicator indicator, string newParamters, UnitCodeItem unitCodeItem)
        {
            // Looks up the indicator by NO in each group of DataTransParaList. On the first match,
            // it removes that entry and returns a clone with the new parameters and unit settings.
            // If nothing matches, the original indicator is returned unchanged and the unit item
            // is ignored.
            if (DataTransParaList.Count > 0)
            {
                for (int i = 0; i < DataTransParaList.Count; i++)
                {
                    for (int j = 0; j < DataTransParaList[i].IndicatorList.Count; j++)
                    {
                        if (indicator.NO == DataTransParaList[i].IndicatorList[j].NO)
                        {
                            // The entry is removed, since a clone with the new settings replaces
                            // it. A group left empty is removed as well.
                            DataTransParaList[i].IndicatorList.RemoveAt(j);
                            if (DataTransParaList[i].IndicatorList.Count == 0)
                            {
                                DataTransParaList.RemoveAt(i);
                            }
                            Indicator myIndicator = indicator.Clone() as Indicator;
                            myIndicator.ParaMeters = newParamters;
                            // double.TryParse writes 0 on failure, so a unit field that does not
                            // parse becomes 0, not the -1 these are initialized to.
                            double originalUnitCode = -1;
                            double showUnitCode = -1;
                            double unitType = -1;
                            double.TryParse(unitCodeItem.OriginalUnitCode, out originalUnitCode);
                            double.TryParse(unitCodeItem.ShowUnitCode, out showUnitCode);
                            double.TryParse(unitCodeItem.UnitType, out unitType);
                            myIndicator.OriginalUnitCode = originalUnitCode;
                            myIndicator.ShowUnitCode = showUnitCode;
                            myIndicator.UnitCoefficient = unitCodeItem.UnitCoefficient;
                            myIndicator.UnitName = unitCodeItem.UnitName;
                            myIndicator.UnitRelationDesc = unitCodeItem.UnitRelationDesc;
                            myIndicator.UnitRelationName = unitCodeItem.UnitRelationName;
                            myIndicator.UintType = unitType;
                            // The clone goes through the same registration as a new indicator, so
                            // it may be added as a new group in DataTransParaList.
                            InsertIntoFieldList(myIndicator);
                            // CurrentIndexList is updated only when the key exists and the
                            // parameters differ; otherwise the existing entry stays.
                            if (CurrentIndexList.ContainsKey(myIndicator.NO))
                            {
                              if(CurrentIndexList[myIndicator.NO].ParaMeters != myIndicator.ParaMeters)
                                  CurrentIndexList[myIndicator.NO] = myIndicator;
                            }
                            return myIndicator;
                        }
                    }
                }
            }

            return indicator;
        }
        #endregion
        #region 将新指标插入到CurrentIndexList里面去作为当前的指标；另外如果是加工的话，需要插入到DataTransParaList里面去
        /// <summary>
        /// 将新指标插入到CurrentIndexList里面去作为当前的指标；另外如果是加工的话，需要插入到DataTransParaList里面去
        /// </summary>
        private Indicator InsertIntoFieldList(Indicator indicator)
        {

            // Returns the same indicator object it was given. The call only decides whether that
            // object is also recorded in DataTransParaList.
            return FindSameIndicator(indicator);
        }

        /// <summary>
        /// Existing groups are not searched: each indicator whose parameter type is neither 1 nor 2
        /// is added as a new single-indicator group.
        /// </summary>
        private Indicator FindSameIndicator(Indicator indicator)
        {
            int paraValidity = this.IndicatorParameterType(indicator);
            // A parameter type of 1 (no parameters) or 2 (parameters reported last) needs no
            // group, so the indicator is returned without being recorded.
            if (paraValidity == 1 || paraValidity == 2)//无参或者最后有参报值
            {
                return indicator;
            }
            #region 不同数据源的情况封装
            // The group copies the data source name and parameters from the indicator and holds
            // that same indicator object, so later changes to it, such as a new NO, show up in the
            // group.
            DataTransPara dataTransPara = new DataTransPara();
            dataTransPara.DataSourceEngName = indicator.DataSourceEngName;
            dataTransPara.IndicatorList.Add(indicator);
            dataTransPara.IndicatorParameters = indicator.ParaMeters;
            DataTransParaList.Add(dataTransPara);
            return indicator;
            #endregion

        }

        #endregion
    }
}
