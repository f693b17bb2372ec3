/*
 * Handles the context-menu and toolbar actions of the indicator value grid: number formats,
 * copying, adding a period, editing, deleting and restoring cells, deleting indicators, and
 * opening the calculation dialogs. The grid has two layouts, chosen by _isRotated. Normally each
 * indicator is a column after a leading date column; when rotated, each indicator is a row, so
 * each handler maps either the column's absolute index or the row handle plus one onto the same
 * indicator slot. NumDataFormats keeps one format per such slot, and TryGetFormat reads it when
 * copying. _originalCellValue keeps a cell's value from before its first edit or delete under a
 * "row,column" key so it can be restored, and inserting a row or deleting indicators rewrites
 * these keys to follow the moved cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZalroVo;
using ZalroVo.Entity;
using ZalroVo.Properties;
using ZalroVo.Uctrol;
using ZalroVo.Uctrol.PopupWindow;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using CyriTo;
using TorroVan;
using LanraVel;
using ZalroVo.Model.Delegates;
using ZalroVo.Model.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using System.Text;


namespace ZalroVo
{
    // 普通指标
    public partial class MacroIndustryView : ILocateToWantedNode
    {
        #region  数据格式

        /// <summary>
        /// Opens the format dialog for the focused indicator, pre-filled with its stored format if
        /// there is one. On OK it writes the chosen format into NumDataFormats and, in the normal
        /// layout, into the grid columns' display format. In the rotated layout only the array
        /// changes, and the grid is rebuilt afterwards.
        /// </summary>
        private void ToolStripMenuItemDataFormat_Click(object sender, EventArgs e)
        {
            ZalroVo.Uctrol.PopupWindow.DataFormatWindow DataFormatForm;
            FormatEntity curFormat = null;
            if (!_isRotated)
            {
                // Column 0 is the leading column, so only columns with absolute index 1 and up can
                // carry a stored format; the absolute index is used directly as the slot.
                if (gvIndicatorsValues.FocusedColumn.AbsoluteIndex > 0 && NumDataFormats[gvIndicatorsValues.FocusedColumn.AbsoluteIndex] != null)//如果当前列指标设置了格式，则进行同步显示
                {
                    curFormat = NumDataFormats[gvIndicatorsValues.FocusedColumn.AbsoluteIndex];
                }
            }
            else
            {
                //行转列
                int rowhandle = gvIndicatorsValues.FocusedRowHandle;
                // When rotated, indicators are rows, so row handle 0 maps to slot 1, row handle 2
                // to slot 3, and so on.
                if (NumDataFormats[rowhandle+1] != null)//如果当前列指标设置了格式，则进行同步显示
                {
                    curFormat = NumDataFormats[rowhandle+1];
                }
            }
            if (curFormat != null)
            {
                DataFormatForm = new ZalroVo.Uctrol.PopupWindow.DataFormatWindow(curFormat);
            }
            else
            {
                DataFormatForm = new ZalroVo.Uctrol.PopupWindow.DataFormatWindow();
            }
            try
            {
                if (DataFormatForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    FormatEntity dataFormat = DataFormatForm.FormatEntity;
                    string dataNumFormat = DataFormatForm.FormatEntity.Format;
                    //当前验证窗体是否有将改变的值应用到所有指标上的功能
                    int count = this.macroIndicatorValueList.Count + 1;
                    if (!_isRotated)
                    {
                        #region 普通指标
                        if (DataFormatForm.isAllIndicator)
                        {
                            if (count > 0)
                            {
                                // The array is created at the current size only when no format has
                                // been stored yet.
                                if (NumDataFormats == null)
                                {
                                    NumDataFormats = new FormatEntity[count];
                                }
                                //格式应用到所有指标列
                                for (int i = 1; i < count; i++)
                                {
                                    // Grid column i shows indicator i-1, so starting the loop at 1
                                    // covers each indicator column and leaves the leading column
                                    // alone.
                                    GridColumn column = this.gvIndicatorsValues.Columns[i];
                                    column.DisplayFormat.FormatString = dataNumFormat;
                                    column.DisplayFormat.FormatType = FormatType.Numeric;
                                    NumDataFormats[i] = dataFormat;
                                }
                            }
                        }
                        else
                        {
                            //格式只应用到选中的指标列
                            var cells = gvIndicatorsValues.GetSelectedCells();
                            // Each selected cell's column gets the format; several selected cells
                            // in one column simply set the same format again.
                            foreach (var cell in cells)
                            {
                                int absoluteIndex = cell.Column.AbsoluteIndex;
                                // The column is looked up again by absolute index so the same
                                // index also addresses the NumDataFormats slot below.
                                GridColumn column = this.gvIndicatorsValues.Columns[absoluteIndex];
                                column.DisplayFormat.FormatString = dataNumFormat;
                                column.DisplayFormat.FormatType = FormatType.Numeric;
                                if (NumDataFormats == null)
                                {
                                    NumDataFormats = new FormatEntity[count];
                                }
                                NumDataFormats[absoluteIndex] = dataFormat;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 列转行
                        if (DataFormatForm.isAllIndicator)
                        {
                            //格式应用到所有指标列
                            if (count > 0)
                            {
                                if (NumDataFormats == null)
                                {
                                    NumDataFormats = new FormatEntity[count];
                                }
                                // In the rotated layout no grid column is formatted here; only the
                                // slots change, and the rebuild below shows them.
                                for (int i = 1; i < count; i++)
                                {
                                    NumDataFormats[i] = dataFormat;
                                }
                            }
                        }
                        else
                        {
                            var cells = gvIndicatorsValues.GetSelectedCells();
                            foreach (var cell in cells)
                            {
                                // When rotated, the selected cell's row decides the indicator, so
                                // its column plays no part.
                                int rowHandle = cell.RowHandle;
                                if (NumDataFormats == null)
                                {
                                    NumDataFormats = new FormatEntity[count];
                                }
                                NumDataFormats[rowHandle + 1] = dataFormat;
                            }
                        }
                        // Rebuilding the grid from the indicator list is what makes the new
                        // formats visible in the rotated layout, since no grid column was changed
                        // above.
                        BindIndicatorValueGrid(macroIndicatorValueList);
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog or from applying the format are logged and not rethrown;
                // the finally block disposes the dialog in both cases.
                Logger.Write(ex);
            }
            finally
            {
                DataFormatForm.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// 菜单显示隐藏时间统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemDataStatitus_Click(object sender, EventArgs e)
        {
            // The label's text is recomputed only when it becomes visible; in the rotated layout
            // gvIndicatorsValues_FocusedRowChanged keeps it current afterwards.
            this.canCloseLabel.Visible = !this.canCloseLabel.Visible;
            if (this.canCloseLabel.Visible)
            {
                this.canCloseLabel.Text = DataStatistics();
            }
        }
        /// <summary>
        /// 查看图形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemWatchPicture_Click(object sender, EventArgs e)
        {
            // Switches the second tab control to its page at index 1.
            this.xtraTabControl2.SelectedTabPageIndex =1;
        }

        #region 导出功能

        /// <summary>
        /// Handles the Click event of the ToolStripMenuItemExport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ToolStripMenuItemExport_Click(object sender, EventArgs e)
        {
            Export();
        }
        #endregion

        #region 复制表格数据

        /// <summary>
        /// Finds the stored format for a cell with the same slot mapping as the format dialog: the
        /// column's absolute index normally, or row index plus one when rotated. It returns false,
        /// leaving formatEntity as a new "N2" entity, when the slot lies past the end of
        /// NumDataFormats, as when more indicators are shown than the array was sized for. A true
        /// result can still give null when the slot was never set, so callers must check.
        /// </summary>
        private bool TryGetFormat(bool isRotated, int rowIndex, int columnIndex, out FormatEntity formatEntity)
        {
            formatEntity = new FormatEntity("N2");
            if (!isRotated)
            {
                //列指标并且运算后显示生成指标，在除第一次外的，计算后格式会发生变化，这时使用第一列的格式。
                if (columnIndex >= NumDataFormats.Length)
                {
                    return false;
                }
                formatEntity = NumDataFormats[columnIndex];
                return true;
            }
            else
            {
                //行指标并且运算后显示生成指标，在除第一次外的，计算后格式会发生变化，这时使用第一列的格式。
                if (rowIndex + 1 >= NumDataFormats.Length)
                {
                    return false;
                }
                formatEntity = NumDataFormats[rowIndex + 1];
                return true;
            }
        }

        /// <summary>
        /// 复制到剪贴板
        /// </summary>
        private void CopyToClipboard()
        {
            // Copies the selected cells as tab-separated text with one line per grid row, so the
            // result pastes into separate spreadsheet cells.
            GridCell[] cells = this.gvIndicatorsValues.GetSelectedCells();
            ColumnView view = this.gcIndicatorsValues.MainView as ColumnView;
            string strResult = string.Empty;
            StringBuilder sb = new StringBuilder();
            try
            {
                if (cells == null || cells.Length == 0)
                {
                    return;
                }

                // Cells are written in the order GetSelectedCells returns them. A tab follows a
                // cell when the next cell is on the same row, and a line break follows otherwise:
                // selecting (0,A), (0,B), (1,A) gives "a", tab, "b", newline, "a", newline.
                for (int i = 0; i < cells.Length; i++)
                {
                    GridCell curCell = cells[i];
                    int currRow = curCell.RowHandle;
                    int curColumnIndex = curCell.Column.AbsoluteIndex;
                    FormatEntity format;
                    // Only cells whose slot has a non-empty format are re-rendered from the raw
                    // value; all others are copied exactly as the grid displays them.
                    if (TryGetFormat(_isRotated, currRow, curColumnIndex, out format) && format != null && !string.IsNullOrEmpty(format.Format))
                    {
                        strResult = Convert.ToString(view.GetRowCellValue(currRow, curCell.Column));
                        double dex;
                        // The raw value is re-parsed so unit scaling can be applied. With
                        // TenThousand and format "N2", 123456 becomes "12.35" followed by 万; with
                        // HundredMillion the value is divided by 100000000 and followed by 亿.
                        if (double.TryParse(strResult, out dex))
                        {
                            switch (format.Extension)
                            {
                                case UnitExtention.TenThousand://特定的万
                                    strResult = (dex / 10000).ToString(format.Format) + "万";
                                    break;
                                case UnitExtention.HundredMillion://特定的亿
                                    strResult = (dex / 100000000).ToString(format.Format) + "亿";
                                    break;
                                default:
                                    strResult = dex.ToString(format.Format);
                                    break;
                            }
                        }
                        else
                        {
                            strResult = view.GetRowCellDisplayText(currRow, curCell.Column);//如果转换为double失败，这取原始值
                        }
                    }
                    else
                    {
                        strResult = view.GetRowCellDisplayText(currRow, curCell.Column);
                    }
                    if (i + 1 < cells.Length)
                    {
                        int nextRow = cells[i + 1].RowHandle;
                        if (nextRow == currRow)
                        {
                            sb.AppendFormat("{0}{1}", strResult, '\x0009');
                        }
                        else
                        {
                            sb.AppendFormat("{0}{1}", strResult, Environment.NewLine);
                        }
                    }
                    else
                    {
                        sb.AppendFormat("{0}{1}", strResult, Environment.NewLine);
                    }

                }
                // With copy set to true the text stays on the clipboard after the application
                // exits, and the call retries once after 10 milliseconds if the clipboard is busy.
                Clipboard.SetDataObject(sb.ToString(), true, 1, 10);
            }
            catch (Exception ex)
            {
                // Any failure, including a busy clipboard, is only logged, so the user gets
                // neither the copy nor a message.
                Logger.Write(ex);
            }
            finally
            {
                // The builder and the selected-cell array are emptied whether or not the copy
                // succeeded.
                sb.Length = 0;
                sb = null;
                if (cells != null)
                {
                    Array.Clear(cells, 0, cells.Length);
                }
                cells = null;
            }
        }

        /// <summary>
        /// Handles the Click event of the ToolStripMenuItemCopySelected control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ToolStripMenuItemCopySelected_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }
        #endregion

        /// <summary>
        /// 添加当前指标最近值，转换周期版本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAddWatchPoint_Click(object sender, EventArgs e)
        {
            // Inserts a new top row for the period after the focused indicator's latest date, with
            // zero in every indicator column. The stored original values are shifted down one row
            // to match.
            var curInd = MacroIndicatorValueList[this.CurrOperatedIndicatorIndex];
            //找频度最小的
            FuncGetNewDateFromOld nextOptDateFunc;
            // Frequencies are compared by their integer values, so the enum member with the
            // smallest number across all listed indicators sets the step. If
            // ConstValues.FrequencyAddup has no step function for it, nothing is added.
            var minFrequency = (DataFrequency)this.MacroIndicatorValueList.Select(x => (int)x.Indicator.CurrFrequency).Min();
            if (ConstValues.FrequencyAddup.TryGetValue(minFrequency, out nextOptDateFunc))
            {
                // The next date comes from the focused indicator's latest series key only, not
                // from the other indicators.
                var maxDate = curInd.SeriesValues.Select(x => x.Key).Max();
                DateTime nextDate = nextOptDateFunc(maxDate);
                DataRow newRow = this._valueGridDataSource.NewRow();
                // Column 0 holds the date as text, formatted with the pattern registered for the
                // chosen frequency.
                newRow[0] = nextDate.ToString(ConstValues.DateFrequencyFormat[minFrequency]);
                for (int i = 1; i < this._valueGridDataSource.Columns.Count; i++)
                {
                    newRow[i] = 0;
                }
                // Inserting at position 0 puts the new period first and pushes every existing data
                // row down by one.
                _valueGridDataSource.Rows.InsertAt(newRow, 0);
                this.MacroIndicatorsResetAccrodingtoNewData();
                //处理标记变换位置的数据
                Dictionary<string, object> newdatasource = new Dictionary<string, object>();
                // Because every row moved down, the first part of each stored key is raised by
                // one: "3,2" becomes "4,2". The keys go into a new dictionary because a
                // dictionary's keys can't be replaced while it is being enumerated.
                foreach (var item in this._originalCellValue.Keys)
                {
                    var strs = item.Split(',');
                    int index = int.Parse(strs[0]) + 1;
                    newdatasource.Add(string.Format("{0},{1}", index.ToString(), strs[1]), this._originalCellValue[item]);
                }
                this._originalCellValue.Clear();
                this._originalCellValue = newdatasource;
                // The grid is rebound and flagged for repainting only after the data table,
                // indicator state and stored originals agree.
                BindIndicatorValueGrid(this.MacroIndicatorValueList);
                this._isNeedRePaint = true;
            }
        }

        /// <summary>
        /// 当前操作的指标列索引
        /// </summary>
        public int CurrOperatedIndicatorIndex
        {
            // Maps the focused cell to a position in MacroIndicatorValueList. Normally this is the
            // focused column's absolute index minus one, so column 1 is indicator 0; when rotated
            // it is the focused row handle. With no focused column it returns 0, so callers act on
            // the first indicator.
            get
            {
                int index = 0;
                if (this.gvIndicatorsValues.FocusedColumn == null)
                {
                    return 0;
                }
                if (!_isRotated)
                {
                    index = this.gvIndicatorsValues.FocusedColumn.AbsoluteIndex - 1;
                }
                else
                {
                    index = this.gvIndicatorsValues.FocusedRowHandle;
                }
                return index;
            }
        }
        /// <summary>
        /// 编辑值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemEditCell_Click(object sender, EventArgs e)
        {
            var focusedColumn = gvIndicatorsValues.FocusedColumn;
            // The cell key must be built exactly as in the delete and restore handlers: "row
            // handle,column absolute index" normally, and "column absolute index minus 6,row
            // handle plus 1" when rotated.
            if (focusedColumn != null)
            {
                //编辑直接记录原始数据
                var cellKey = this._isRotated ? string.Format("{0},{1}", focusedColumn.AbsoluteIndex - 6, this.gvIndicatorsValues.FocusedRowHandle + 1) : string.Format("{0},{1}", this.gvIndicatorsValues.FocusedRowHandle, focusedColumn.AbsoluteIndex);
                // Only the first value per cell is kept, so after several edits or a delete, a
                // restore returns the value from before the first change.
                if (!this._originalCellValue.ContainsKey(cellKey))
                {
                    this._originalCellValue.Add(cellKey, this.gvIndicatorsValues.GetFocusedRowCellValue(focusedColumn));
                }
                btnDataRevert.Enabled = ToolStripMenuItemDataRestore.Enabled = true;
                this.EditGridCell(focusedColumn, this.gvIndicatorsValues.FocusedRowHandle);
            }
        }

        /// <summary>
        /// 编辑指标数据单元格
        /// 编辑中要经过指标格式处理
        /// </summary>
        /// <param name="focusedColumn">指标列</param>
        /// <param name="rowHandler">行句柄</param>
        private void EditGridCell(GridColumn focusedColumn, int rowHandler)
        {
            // Editing is enabled for this column only; gvIndicatorsValues_FocusedRowChanged turns
            // it off again when focus moves to another row.
            focusedColumn.OptionsColumn.AllowEdit = true;
            var cur = this.MacroIndicatorValueList[this.CurrOperatedIndicatorIndex];
            // The indicator's ResverNo string becomes the numeric format for the column and for
            // both the display and edit formats of the shared text editor. It is also stored as
            // _defaultNumDataFormat.
            var format = cur.Indicator.ResverNo;
            //主要针对2位小数数据编辑后变为8小数显示，之前有差异此处进行统一应用
            _defaultNumDataFormat = format;
            focusedColumn.DisplayFormat.FormatString = format;
            focusedColumn.DisplayFormat.FormatType = FormatType.Numeric;
            indicatorValuesItemTextEdit.DisplayFormat.FormatString = format;
            indicatorValuesItemTextEdit.DisplayFormat.FormatType = FormatType.Numeric;
            indicatorValuesItemTextEdit.EditFormat.FormatString = format;
            indicatorValuesItemTextEdit.EditFormat.FormatType = FormatType.Numeric;
            // Assigning the shared editor to the column makes the in-place editor use the formats
            // set just above.
            focusedColumn.ColumnEdit = indicatorValuesItemTextEdit;

            // Focus, editability and selection are set before ShowEditor, because the editor opens
            // on the focused cell.
            gvIndicatorsValues.FocusedColumn = focusedColumn;
            SetGridViewEditEnable(this.gvIndicatorsValues, true);
            this.gvIndicatorsValues.FocusedRowHandle = rowHandler;
            this.gvIndicatorsValues.SelectCell(rowHandler, focusedColumn);
            this.gvIndicatorsValues.ShowEditor();
        }

        private void gvIndicatorsValues_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                var focusedColumn = this.gvIndicatorsValues.FocusedColumn;
                if (focusedColumn != null)
                {
                    // Leaving a row ends any edit mode started by EditGridCell, so editing must be
                    // requested again through the menu.
                    focusedColumn.OptionsColumn.AllowEdit = false;
                }
                this.SetGridViewEditEnable(this.gvIndicatorsValues, false);
                // Negative row handles are DevExpress's non-data rows, so they don't trigger a
                // statistics refresh.
                if (this._isRotated && this.canCloseLabel.Visible && e.FocusedRowHandle >= 0)//行指标下切换焦点才应用
                {
                    this.canCloseLabel.Text = DataStatistics();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// 值改变时刷新状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvIndicatorsValues_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Any cell change marks the view for repainting.
            this._isNeedRePaint = true;
        }

        /// <summary>
        /// 删除指标值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemDeleteCell_Click(object sender, EventArgs e)
        {
            // GetFocusedDataRow gives null when the focused row has no underlying DataRow, and
            // then there is nothing to delete.
            var currRow = this.gvIndicatorsValues.GetFocusedDataRow();
            if (currRow == null)
            {
                return;
            }
            var cellKey = this._isRotated ? string.Format("{0},{1}", this.gvIndicatorsValues.FocusedColumn.AbsoluteIndex - 6, this.gvIndicatorsValues.FocusedRowHandle + 1) : string.Format("{0},{1}", this.gvIndicatorsValues.FocusedRowHandle, this.gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
            // The value is read from the DataRow by the grid column's absolute index, which relies
            // on grid and table columns sharing positions.
            var cellValue = currRow[this.gvIndicatorsValues.FocusedColumn.AbsoluteIndex];
            if (!this._originalCellValue.ContainsKey(cellKey))
            {
                this._originalCellValue.Add(cellKey, cellValue);
            }
            // DBNull leaves the cell empty rather than zero; the value stored above lets the
            // restore handler put it back.
            currRow[this.gvIndicatorsValues.FocusedColumn.AbsoluteIndex] = DBNull.Value;
            this.btnDataRevert.Enabled = ToolStripMenuItemDataRestore.Enabled = true;
            // UpdateCurrentRow commits the cleared value to the data source.
            this.gvIndicatorsValues.UpdateCurrentRow();
        }

        /// <summary>
        /// 撤销对指标数据的修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemDataRestore_Click(object sender, EventArgs e)
        {
            if (this.gvIndicatorsValues.FocusedColumn != null)
            {
                // The key has to match the one built by the edit and delete handlers, including
                // the rotated form with its offset of 6.
                var cellKey = string.Format("{0},{1}", this.gvIndicatorsValues.FocusedRowHandle, this.gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
                if (_isRotated)
                {
                    cellKey = string.Format("{0},{1}", this.gvIndicatorsValues.FocusedColumn.AbsoluteIndex - 6, this.gvIndicatorsValues.FocusedRowHandle + 1);
                }
                object ovalue;
                // Once a value is put back its key is removed, so a second restore on the same
                // cell does nothing until the cell is edited or deleted again.
                if (this._originalCellValue.TryGetValue(cellKey, out ovalue))
                {
                    this.gvIndicatorsValues.SetFocusedRowCellValue(this.gvIndicatorsValues.FocusedColumn, ovalue);
                    this._originalCellValue.Remove(cellKey);
                }
            }
        }

        /// <summary>
        /// 删除列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemDeleteColumn_Click(object sender, EventArgs e)
        {
            // Removes the indicators behind the selected cells from the data table,
            // MacroIndicatorValueList and the grid. It then renumbers the remaining columns and
            // rekeys the stored original values.
            var cells = this.gvIndicatorsValues.GetSelectedCells();
            List<int> columnIndexList = new List<int>();//列索引集
            foreach (var cell in cells)
            {
                // Normally a cell's column names its indicator; when rotated its row does, and
                // several selected cells in one row give the same index, hence the duplicate
                // check.
                int i = _isRotated ? cell.RowHandle : cell.Column.AbsoluteIndex;
                if (!columnIndexList.Contains(i))//行索引情况可能获取的行重复
                {
                    columnIndexList.Add(i);
                }
            }
            // After the ascending sort, index 0 (the leading column) can only be first, so
            // RemoveAt(0) drops exactly that entry.
            columnIndexList.Sort();
            if (!_isRotated && columnIndexList.Contains(0))
            {
                columnIndexList.RemoveAt(0);
            }
            // Removing from the highest index down keeps the lower indices valid: with columns 2
            // and 4 selected, 4 goes first, then 2.
            columnIndexList.Reverse();
            try
            {
                // BeginUpdate holds off grid redraws until EndUpdate in the finally block, which
                // runs even if a removal throws.
                this.gvIndicatorsValues.BeginUpdate();
                if (!_isRotated)
                {
                    foreach (int i in columnIndexList)
                    {
                        if (this.gvIndicatorsValues.Columns[i] != null)
                        {
                            // The same index is removed from the table and the grid, and that
                            // index minus one from the indicator list, so all three stay aligned.
                            this._valueGridDataSource.Columns.RemoveAt(i);
                            this.MacroIndicatorValueList.RemoveAt(i - 1);
                            this.gvIndicatorsValues.Columns.RemoveAt(i);
                        }
                    }
                    // Renaming restores contiguous field names (prefix plus 0, 1, 2 ...) that
                    // match positions in MacroIndicatorValueList. The grid's field names are
                    // renamed the same way so each column stays bound to its table column.
                    for (int i = 1; i < this._valueGridDataSource.Columns.Count; i++)//指标重排序
                    {
                        this._valueGridDataSource.Columns[i].ColumnName = VALUECOL_PREFIXNAME + (i - 1);
                    }
                    for (int i = 1; i < this.gvIndicatorsValues.Columns.Count; i++)
                    {
                        this.gvIndicatorsValues.Columns[i].FieldName = VALUECOL_PREFIXNAME + (i - 1);
                    }
                    //删除完所有指标
                    if (this.gvIndicatorsValues.Columns.Count == 1)
                    {
                        // Only the leading column remains, so all indicator values are cleared.
                        ClearIndicatorsValues();
                    }
                    else
                    {
                        //保留的指标数据变换修改记录
                        Dictionary<string, object> newdatasource = new Dictionary<string, object>();
                        // Each key's column part is lowered by the number of deleted columns
                        // before it: with columns 2 and 4 deleted, "5,6" becomes "5,4" and "5,3"
                        // becomes "5,2".
                        foreach (var item in this._originalCellValue.Keys)
                        {
                            var strs = item.Split(',');
                            int index = int.Parse(strs[1]);
                            int i = 0;
                            foreach (var ei in columnIndexList)
                            {
                                if (index > ei)
                                {
                                    i = i + 1;
                                }
                            }
                            newdatasource.Add(string.Format("{0},{1}", strs[0], index - i), this._originalCellValue[item]);
                        }
                        this._originalCellValue.Clear();
                        this._originalCellValue = newdatasource;

                        //重绘制的左边指标保持选中
                        string[] splitArr = new string[] { "\n\r" };
                        // The left indicator list is reselected to match the remaining columns.
                        // Each caption is split on "\n\r" and its fourth part is compared with the
                        // MacroID cell of every row; captions with fewer than four parts are
                        // skipped.
                        this.gvIndicators.ClearSelection();//取消后期选中
                        for (int i = 1; i < this.gvIndicatorsValues.Columns.Count; i++)
                        {
                            string[] strs = this.gvIndicatorsValues.Columns[i].Caption.Split(splitArr, StringSplitOptions.RemoveEmptyEntries);
                            if (strs.Length >= 4)
                            {
                                string indcID = strs[3];
                                for (int j = 0; j < this.gvIndicators.RowCount; j++)
                                {
                                    if (object.Equals(indcID, this.gvIndicators.GetRowCellValue(j, this.gvIndicators.Columns["MacroID"])))
                                    {
                                        gvIndicators.SelectRow(j);
                                    }
                                }
                            }
                        }
                        if (this.gvIndicators.SelectedRowsCount > 0)
                        {
                            // Values are reloaded only when at least one indicator is still
                            // selected.
                            this.ExtratValueData();
                        }
                    }
                }
                else
                {
                    // When rotated, indicator i is grid row i and data table column i+1, so the
                    // table loses column i+1 and the list loses entry i.
                    foreach (int i in columnIndexList)
                    {
                        if (this.gvIndicatorsValues.RowCount >= i)
                        {
                            this._valueGridDataSource.Columns.RemoveAt(i + 1);
                            this.MacroIndicatorValueList.RemoveAt(i);
                        }
                    }
                    for (int i = 1; i < this._valueGridDataSource.Columns.Count; i++)//指标重排序
                    {
                        this._valueGridDataSource.Columns[i].ColumnName = VALUECOL_PREFIXNAME + (i - 1);
                    }
                    //保留的指标数据变换修改记录
                    Dictionary<string, object> newdatasource = new Dictionary<string, object>();
                    foreach (var item in this._originalCellValue.Keys)
                    {
                        var strs = item.Split(',');
                        int index = int.Parse(strs[1]);
                        int i = 0;
                        foreach (var ei in columnIndexList)
                        {
                            // Rotated keys carry row handle plus one as their second part, so the
                            // comparison uses ei + 1: with row 2 deleted, "0,5" becomes "0,4".
                            if (index > ei + 1)
                            {
                                i = i + 1;
                            }
                        }
                        newdatasource.Add(string.Format("{0},{1}", strs[0], index - i), this._originalCellValue[item]);
                    }
                    this._originalCellValue.Clear();
                    this._originalCellValue = newdatasource;
                    // The grid rows are removed through the current selection, not through the
                    // indices used above.
                    this.gvIndicatorsValues.DeleteSelectedRows();
                    //删除完所有指标
                    if (this.gvIndicatorsValues.RowCount == 0)
                    {
                        // With no rows left, the grid's columns are cleared as well.
                        this.gvIndicatorsValues.Columns.Clear();
                    }
                }

            }
            finally
            {
                this.gvIndicatorsValues.EndUpdate();
                // The repaint flag is set however the deletion ended.
                this._isNeedRePaint = true;
            }
        }
        #region 数据处理

        /// <summary>
        /// 处理修改频度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemFrequence_Click(object sender, EventArgs e)
        {
            //检测所选指标是否同频率，不同频率给出提示，并返回
            var chosedInds = this.GetCurrSelectedIndicators();
            // A null result means nothing is selected; the user is asked to choose an indicator
            // and no dialog opens.
            if (chosedInds == null)
            {
                CustomEMMessageBox.Show("请选择指标", MessageBoxFormType.SuccessOk);
                return;
            }
            // Every selected indicator must share the first one's CurrFrequency; otherwise a
            // resource message is shown and no dialog opens.
            if (!chosedInds.TrueForAll(x => x.CurrFrequency == chosedInds[0].CurrFrequency))
            {
                CustomEMMessageBox.Show(Resources.MacroIndustry_ToolStripMenuItemIndex_Click_, MessageBoxFormType.SuccessOk);
                return;
            }
            // The dialog receives this view and is shown through PopCalculateWindow; the finally
            // block disposes it even if showing it throws.
            ZalroVo.Uctrol.PopupWindow.FrequencyWindow frequencywdw = new ZalroVo.Uctrol.PopupWindow.FrequencyWindow(this);
            try
            {
                frequencywdw.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(frequencywdw);
            }
            finally
            {
                if (frequencywdw != null)
                {
                    frequencywdw.Dispose();
                }
            }
        }

        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChangeFrequency_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Toolbar buttons forward to the matching menu handler, so both entry points run the
            // same checks and dialog.
            this.ToolStripMenuItemFrequence_Click(sender,e);
        }
        /// <summary>
        /// 计算增长
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemComputVariance_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once PopCalculateWindow returns.
            using (ChangeWindow cgwdw = new ChangeWindow(this))
            {
                cgwdw.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(cgwdw);
            }
        }
        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCalculChanges_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToolStripMenuItemComputVariance_Click(sender, e);
        }
        /// <summary>
        /// 求和计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemSum_Click(object sender, EventArgs e)
        {
            // Opened centered and shown through PopCalculateWindow like the other calculation
            // dialogs, then disposed by the using block.
            using (ZalroVo.Uctrol.PopupWindow.SummaryWindow swdw = new ZalroVo.Uctrol.PopupWindow.SummaryWindow(this))
            {
                swdw.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(swdw);
            }
        }
        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSum_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToolStripMenuItemSum_Click(sender,e);
        }
        /// <summary>
        /// 处理修匀
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemModifyYun_Click(object sender, EventArgs e)
        {
            // The smoothing dialog receives this view and is disposed when PopCalculateWindow
            // returns.
            using (SmoothWindow swwdw = new SmoothWindow(this))
            {
                swwdw.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(swwdw);
            }
        }
        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAverage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToolStripMenuItemModifyYun_Click(sender, e);
        }
        /// <summary>
        /// 生成指数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemIndex_Click(object sender, EventArgs e)
        {
            //检测所选指标是否同频率，不同频率给出提示，并返回
            var chosedInds = this.GetCurrSelectedIndicators();
            // The same selection and frequency checks as the frequency command run before the
            // index dialog opens.
            if (chosedInds == null)
            {
                CustomEMMessageBox.Show("请选择指标", MessageBoxFormType.SuccessOk);
                return;
            }
            if (!chosedInds.TrueForAll(x => x.CurrFrequency == chosedInds[0].CurrFrequency))
            {
                CustomEMMessageBox.Show(ZalroVo.Properties.Resources.MacroIndustry_ToolStripMenuItemIndex_Click_, MessageBoxFormType.SuccessOk);
                return;
            }
            // Unlike the other calculation dialogs, no start position is set here before the
            // dialog is shown.
            ZalroVo.Uctrol.PopupWindow.IndexWindow inwdw = new ZalroVo.Uctrol.PopupWindow.IndexWindow(this);
            try
            {
                PopCalculateWindow(inwdw);
            }
            finally
            {
                if (inwdw != null)
                {
                    inwdw.Dispose();
                }
            }
        }
        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIndex_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToolStripMenuItemIndex_Click(sender, e);
        }
        /// <summary>
        /// 数学函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemMathFunction_Click(object sender, EventArgs e)
        {
            // The math function dialog receives this view, is shown through PopCalculateWindow and
            // is disposed by the using block.
            using (ZalroVo.Uctrol.PopupWindow.MathFunctionWindow mfwdw = new ZalroVo.Uctrol.PopupWindow.MathFunctionWindow(this))
            {
                mfwdw.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(mfwdw);
            }
        }
        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMathMehod_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToolStripMenuItemMathFunction_Click(sender, e);
        }
        /// <summary>
        /// 滞后x期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAfterPosition_Click(object sender, EventArgs e)
        {
            // The lag dialog is opened the same way, centered and disposed once PopCalculateWindow
            // returns.
            using (ZalroVo.Uctrol.PopupWindow.PostponeWindow postponewdw = new ZalroVo.Uctrol.PopupWindow.PostponeWindow(this))
            {
                postponewdw.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(postponewdw);
            }
        }
        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPostpone_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToolStripMenuItemAfterPosition_Click(sender, e);
        }
        /// <summary>
        /// 补充期间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemSupplementPeriod_Click(object sender, EventArgs e)
        {
            // The period fill dialog receives this view and is disposed when PopCalculateWindow
            // returns.
            using (ZalroVo.Uctrol.PopupWindow.MakeupZoneWindow mpwdw = new ZalroVo.Uctrol.PopupWindow.MakeupZoneWindow(this))
            {
                mpwdw.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(mpwdw);
            }
        }
        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMakeupZone_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToolStripMenuItemSupplementPeriod_Click(sender, e);
        }
        /// <summary>
        /// 替换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemReplace_Click(object sender, EventArgs e)
        {
            // The replace dialog is centered, shown through PopCalculateWindow and disposed by the
            // using block.
            using (ZalroVo.Uctrol.PopupWindow.ReplaceWindow replacewndw = new ZalroVo.Uctrol.PopupWindow.ReplaceWindow(this))
            {
                replacewndw.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(replacewndw);
            }
        }
        /// <summary>
        /// 配置页面工具栏处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplace_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToolStripMenuItemReplace_Click(sender, e);
        }
        #endregion
    }
}
