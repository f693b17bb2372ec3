/*
 * Handlers for the indicator grid (gvIndicators) and the value grid (gvIndicatorsValues):
 * context-menu and toolbar commands, custom drawing and click hit-testing of two marker icons in
 * the indicator name cell, switching the value grid between its normal and rotated layouts, hiding
 * and showing empty rows, choosing a date display format, and toggling column widths. Most toolbar
 * handlers forward to the matching context-menu handler. Rotation goes AsyncRotate → RotateGrid →
 * BindRotatedGrid, and BindRotatedGrid posts its grid work back with BeginInvoke. The handlers
 * share several fields: _isRotated, _isShowEmptyValue, _valueGridDataSource and
 * MacroIndicatorValueList. Layout code assumes six fixed leading columns in rotated mode and one
 * date column in normal mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ZalroVo.BLL;
using ZalroVo.Entity;
using ZalroVo.Model.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;
using CyriTo;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Uctrol.PopupWindow;
using DevExpress.XtraBars;
using DevExpress.Utils;

namespace ZalroVo
{
    /// <summary>
    /// 宏观产业主界面
    /// </summary>
    public partial class MacroIndustryView : CyriTo.ControlBase, ILocateToWantedNode
    {
        private void ToolStripMenuItemDelPoint_Click(object sender, EventArgs e)
        {
            // The context menu and the btnDel toolbar button both delete every selected row, not
            // just the focused one.
            this.gvIndicators.DeleteSelectedRows();
        }

        private void ToolStripMenuItemSelAllRow_Click(object sender, EventArgs e)
        {
            this.gvIndicators.SelectAll();
        }

        private void ToolStripMenuItemOpenMod_Click(object sender, EventArgs e)
        {
            // The ItemClickEventArgs passed here is null, so the bar handler must not read its e
            // argument.
            barOpenTemplateItem_ItemClick(sender, null);
        }

        private void ToolStripMenuItemSavMod_Click(object sender, EventArgs e)
        {
            // As with opening a template, null is passed for the bar event args.
            SaveNewTemplateItemItemClick(sender, null);
        }

        private void ToolStripMenuItemAddToCustom_Click(object sender, EventArgs e)
        {
            // Only indicators without a Formulas object go to the custom tree. Even an empty
            // Formulas list counts as formula-based and is excluded. For example, if three
            // indicators are selected and one has an empty list, two are added.
            List<MacroIndicator> selectedIndicators = GetCurrSelectedIndicators();
            List<MacroIndicator> removeIndicators = new List<MacroIndicator>();
            foreach (MacroIndicator item in selectedIndicators)
            {
                if (item.Formulas != null)
                {
                    removeIndicators.Add(item);
                }
            }
            // Excluded items are removed in a second loop because removing them inside the first
            // foreach would invalidate its enumerator.
            foreach (MacroIndicator item in removeIndicators)
            {
                selectedIndicators.Remove(item);
            }
            if (_dicTreeZoneMap != null && _dicTreeZoneMap[_currTreeType] != null)
                _dicTreeZoneMap[_currTreeType].AddIndicatorsToCustomTree(selectedIndicators);
        }

        private void ToolStripMenuItemEditName_Click(object sender, EventArgs e)
        {
            EditGivenColumn("MacroName");
        }

        private void ToolStripMenuItemEditDW_Click(object sender, EventArgs e)
        {
            EditGivenColumn("Unit");
        }

        private void EditGivenColumn(string fieldName)
        {
            // Focuses the named column, selects that cell in the focused row and opens its
            // in-place editor. The rename and unit commands only differ in the field name, which
            // must match a column's FieldName.
            gvIndicators.FocusedColumn = gvIndicators.Columns[fieldName];
            gvIndicators.SelectCell(gvIndicators.FocusedRowHandle, gvIndicators.Columns[fieldName]);
            this.gvIndicators.ShowEditor();
        }

        private void ToolStripMenuItemEditFormular_Click(object sender, EventArgs e)
        {
            // Only the first selected indicator is edited, using the window built from its last
            // formula. The method returns silently if nothing is selected or the indicator has no
            // formulas.
            List<MacroIndicator> selectedIndicators = GetCurrSelectedIndicators();
            if (selectedIndicators.Count == 0)
                return;
            MacroIndicator macroIndicator4Editing = selectedIndicators.First();
            if (macroIndicator4Editing.Formulas == null || !macroIndicator4Editing.Formulas.Any())
                return;
            ExtendXtraFrom formular = macroIndicator4Editing.Formulas.Last().CreatWindowByNameAndSetting();
            formular.OwnerControl = this;
            // The option button is disabled in this window, and RePopupExistWindow then reopens it
            // for the chosen indicator.
            formular.BtnOption.Enabled = false;
            RePopupExistWindow(macroIndicator4Editing, formular);
        }

        /// <summary>
        /// 用户点击单元格中的弹出框带灰色背景的图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvIndicators_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            //只针对指标名称列产生效果
            if (e.Column.FieldName != "MacroName")
                return;
            // The two clickable rectangles must match the positions drawn in
            // gvIndicators_CustomDrawCell, or clicks will miss the icons. Both are MarketWidth
            // squares centred vertically. The user-comment icon sits 28 pixels (24 + 4) left of
            // the cell's right edge, and the system icon sits flush against the right edge.
            Rectangle markRec = new Rectangle();
            MacroIndicator macroIndicator = GetFocusedMacroIndicator(e.RowHandle);

            if (macroIndicator != null && !string.IsNullOrEmpty(macroIndicator.UserComment))
            {
                var vi = gvIndicators.GetViewInfo() as GridViewInfo;
                // Without GridViewInfo no cell geometry is available, so the click is ignored.
                if (vi == null) return;
                var ci = vi.GetGridCellInfo(e.RowHandle, e.Column);
                markRec = ci.CellValueRect;
                markRec.Width = MarketWidth;
                markRec.Height = MarketWidth;
                // Worked example: a value rect starting at X=100 with width 200 places the
                // user-comment icon at X = 100 + 200 - 24 - 4 = 272.
                markRec.X = ci.CellValueRect.X + ci.CellValueRect.Width - 24 - 4;
                markRec.Y = ci.CellValueRect.Y + (ci.CellValueRect.Height / 2) - MarketWidth / 2;

                //可点击的图片背景地区
                if (markRec.Contains(e.Location))
                {
                    AddUserComment(macroIndicator.UserComment);
                }
            }

            if (macroIndicator != null && !string.IsNullOrEmpty(macroIndicator.Desc))
            {
                var vi = gvIndicators.GetViewInfo() as GridViewInfo;
                if (vi == null) return;
                var ci = vi.GetGridCellInfo(e.RowHandle, e.Column);
                markRec = ci.CellValueRect;
                markRec.Width = MarketWidth;
                markRec.Height = MarketWidth;
                // The system-description icon's left edge is the right edge of the value rect
                // minus MarketWidth.
                markRec.X = ci.CellValueRect.X + ci.CellValueRect.Width - MarketWidth;
                markRec.Y = ci.CellValueRect.Y + (ci.CellValueRect.Height / 2) - MarketWidth / 2;

                //可点击的图片背景地区
                if (markRec.Contains(e.Location))
                {
                    // The SysMark dialog is modal to this control and is disposed when it closes.
                    using (EMBaseForm sysMarkForm = new SysMark(macroIndicator.Desc))
                    {
                        sysMarkForm.ShowDialog(this);
                    }
                }
            }
        }

        private void gvIndicators_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Called for every painted cell. All cells of a selected row get the selection back
            // colour, but only the focused row also gets the selection fore colour.
            List<int> selectRowHandles = new List<int>();
            selectRowHandles.AddRange(this.gvIndicators.GetSelectedRows());
            if (selectRowHandles.Contains(e.RowHandle))
            {
                e.Appearance.BackColor = EMColor.TableSelectedRowBackColor;
                e.Appearance.BackColor2 = EMColor.TableSelectedRowBackColor;
                if (this.gvIndicators.FocusedRowHandle == e.RowHandle)
                {
                    e.Appearance.ForeColor = EMColor.TableSelectedRowForeColor;
                }
            }
        }

        /// <summary>
        /// Replaces default painting of the name cell for data rows only; negative row handles are
        /// skipped. It fills the background, draws up to two marker icons, draws the text over the
        /// whole cell, and then sets Handled so the grid does not paint the cell again.
        /// </summary>
        private void gvIndicators_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            //绘制带灰色背景图片的单元格
            if (e.RowHandle >= 0)
            {
                if (e.Column.FieldName == "MacroName")
                {
                    List<MacroIndicator> sourceList = this.gvIndicators.DataSource as List<MacroIndicator>;
                    GridCellInfo cellInfo = e.Cell as GridCellInfo;
                    if (cellInfo == null)
                        return;
                    e.Appearance.FillRectangle(e.Cache, cellInfo.Bounds);

                    Rectangle markRec = new Rectangle();
                    //用户备注说明
                    if (sourceList != null && sourceList.Count > 0 && !string.IsNullOrEmpty(sourceList[e.RowHandle].UserComment))
                    {
                        markRec = e.Bounds;
                        markRec.Width = MarketWidth;
                        markRec.Height = MarketWidth;
                        // Uses the same geometry as the click test in gvIndicators_RowCellClick:
                        // user icon 28 pixels in from the right edge, system icon flush against
                        // it.
                        markRec.X = e.Bounds.X + e.Bounds.Width - 24 - 4;
                        markRec.Y = e.Bounds.Y + (e.Bounds.Height / 2) - MarketWidth / 2;
                        e.Graphics.DrawImage(ConstValues.UserMarkImg, markRec);
                    }
                    //系统内置说明
                    if (sourceList != null && sourceList.Count > 0 && !string.IsNullOrEmpty(sourceList[e.RowHandle].Desc))
                    {
                        markRec = e.Bounds;
                        markRec.Width = MarketWidth;
                        markRec.Height = MarketWidth;
                        markRec.X = e.Bounds.X + e.Bounds.Width - MarketWidth;
                        markRec.Y = e.Bounds.Y + (e.Bounds.Height / 2) - MarketWidth / 2;
                        e.Graphics.DrawImage(ConstValues.SysMarkImg, markRec);
                    }
                    //写字
                    e.Appearance.DrawString(e.Cache, e.DisplayText, cellInfo.Bounds, System.Drawing.StringFormat.GenericTypographic);
                    e.Handled = true;
                }
            }
        }

        private void ToolStripMenuItemGetValueClick(object sender, EventArgs e)
        {
            // Clears the stored time-setting result so that ExtratValueData does not get a result
            // held from an earlier run through this field.
            _timeSettingResult = null;
            ExtratValueData();
        }

        private void btnAddNewRow_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The new row goes in at the first handle returned by GetSelectedRows. For example,
            // with row 2 selected, a blank indicator is inserted at position 2 and the old row
            // moves to 3. The selection is then moved to the new row. Nothing happens when no row
            // is selected.
            int[] rows = this.gvIndicators.GetSelectedRows();
            if (rows != null && rows.Length > 0)
            {
                int rowHandle = rows[0];
                if (_indicatorGridDataSource != null)
                {
                    MacroIndicator macroIndicator = new MacroIndicator();
                    _indicatorGridDataSource.Insert(rowHandle, macroIndicator);
                    this.gvIndicators.ClearSelection();
                    this.gvIndicators.SelectRow(rowHandle);
                }
                // The grid is refreshed so it picks up the list insertion, which a plain List does
                // not report by itself.
                this.gcIndicators.RefreshDataSource();
            }
        }

        private void btnDel_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.gvIndicators.DeleteSelectedRows();
        }

        private void btnRename_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The toolbar buttons below reuse the context-menu handlers, passing their
            // ItemClickEventArgs as EventArgs or passing null, so those handlers must not depend
            // on e.
            ToolStripMenuItemEditName_Click(sender, e);
        }

        private void btnEditUnit_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemEditDW_Click(sender, e);
        }

        private void btnEditFormular_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemEditFormular_Click(sender, e);
        }

        private void btnDataRotate_ItemClick(object sender, ItemClickEventArgs e)
        {
            AsyncRotate();
        }

        private void btnDataEmptyRow_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemDisplayEmpty_Click(sender, e);
        }

        private void btnDataFomat_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemDataFormat_Click(sender, e);
        }

        private void btnDataStats_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemDataStatitus_Click(sender, e);
        }

        private void btnDataEditCell_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemEditCell_Click(sender, e);
        }

        private void btnDataNewObserver_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemAddWatchPoint_Click(sender, e);
        }

        private void btnDataDeleteCell_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemDeleteCell_Click(sender, null);
        }

        private void btnDataRevert_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemDataRestore_Click(sender, null);
        }

        private void btnDataLocate_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuDateLocateItem_Click(sender, null);
        }

        private void tsAddPoint_Click(object sender, EventArgs e)
        {
            this.AsyncRotate();
        }

        private void AsyncRotate()
        {
            // RotateGrid is run through AsyncDo. Any grid changes it makes while rotating reach
            // the UI through BindRotatedGrid's BeginInvoke.
            AsyncDo(new MethodInvoker(RotateGrid));
        }

        /// <summary>
        /// Toggles the value grid layout based on _isRotated. In normal layout each row is a date
        /// and each value column is one indicator. The rotated layout turns each value column into
        /// a row, led by fixed descriptive columns. Restoring copies edits back to the source table
        /// before rebinding the normal columns.
        /// </summary>
        private void RotateGrid()
        {
            // 矢量化
            if (!_isRotated)
            {
                DataTable dt = null;
                if (_valueGridDataSource != null && _valueGridDataSource.Rows.Count > 0)
                {
                    char[] splitTexts = { '\r', '\n' };
                    string firstColCaption = gvIndicatorsValues.Columns[0].Caption;
                    // The number of fixed columns is the number of non-empty lines in the first
                    // column's caption. For example, a caption split by CR/LF into three lines
                    // gives three fixed columns. These take the first three entries of
                    // CommonHelper.DicRotatedFixCols in enumeration order.
                    string[] spitFitstColCapton = firstColCaption.Split(splitTexts, StringSplitOptions.RemoveEmptyEntries);
                    int fixedColsCount = spitFitstColCapton.Length;
                    DataColumn[] cols = null;
                    if (fixedColsCount > 0)
                    {
                        cols = new DataColumn[fixedColsCount];
                        int i = 0;
                        foreach (KeyValuePair<string, Type > pair in CommonHelper.DicRotatedFixCols)
                        {
                            if (i >= fixedColsCount)
                                break;
                            cols[i] = new DataColumn(pair.Key, pair.Value);
                            i++;
                        }
                    }
                    //将普通的表格数据按照用户的定义重新动态填充至转置表
                    dt = CommonHelper.ConvertRowToColumn(_valueGridDataSource, cols);
                    int rotatedColCount = cols.Length;
                    //将数据矩阵转置
                    for (int j = 0, count = gvIndicatorsValues.Columns.Count - 1; j < count; j++)
                    {
                        string[] arrFiexdValues = gvIndicatorsValues.Columns[j + 1].Tag as string[];
                        for (int i = 0; i < rotatedColCount; i++)
                        {
                            dt.Rows[j][i] = arrFiexdValues[i];
                        }
                    }
                    // AcceptChanges marks the filled-in fixed values as unchanged before the table
                    // is bound.
                    dt.AcceptChanges();
                    BindRotatedGrid(dt);
                }
            }
            else if (MacroIndicatorValueList != null)//矢量化恢复
            {
                // The restore path rebuilds the normal columns from MacroIndicatorValueList and
                // the current _dateFormat. It then writes back edits made in the rotated view
                // before the source table is rebound.
                GridColumn[] gridCols = GetNormalGridCols(MacroIndicatorValueList, _dateFormat);

                SaveChangesOnRotateTable(_valueGridDataSource, gvIndicatorsValues.DataSource);

                BindNormalGrid(_valueGridDataSource, gridCols);
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name. It copies rotated cell [i-1][j+6] into
        /// source cell [j][i], the reverse of the rotation: source column i (after the date column)
        /// is rotated row i-1, and source row j is rotated column j+6 after the six fixed columns.
        /// For example, source row 0, column 3 receives rotated row 2, column 6. Nothing is copied
        /// unless p is a DataView.
        /// </summary>
        private void SaveChangesOnRotateTable(DataTable _valueGridDataSource, object p)
        {
            try
            {
                DataView dataView = p as DataView;
                if (dataView != null)
                {
                    DataTable dvTable = dataView.Table;
                    for (int j = 0; j < _valueGridDataSource.Rows.Count; j++)
                    {
                        for (int i = 1; i < _valueGridDataSource.Columns.Count; i++)
                        {
                            _valueGridDataSource.Rows[j][i] = dvTable.Rows[i - 1][j + 6];//将转置表中修改的数据更新到源表
                        }
                    }
                    _valueGridDataSource.AcceptChanges();
                }
            }
            catch(Exception ex)
            {
                // Exceptions are logged and swallowed. Cells copied before the failure stay
                // changed, and AcceptChanges is not reached.
                Logger.Write(ex);
            }
        }

        private void ChangeSomeButtonsCaption()
        {
            // Element 1 of each ConstValues caption pair is used when the flag is true and element
            // 0 when it is false. The toolbar button reuses the menu text.
            ToolStripMenuItemDisplayEmpty.Text = this._isShowEmptyValue ? ConstValues.VisiableEmptyData[1] : ConstValues.VisiableEmptyData[0];
            this.btnDataEmptyRow.Caption = ToolStripMenuItemDisplayEmpty.Text;
            ToolStripMenuItemDeleteColumn.Text = _isRotated ? ConstValues.DelteRowColumn[1] : ConstValues.DelteRowColumn[0];
        }

        private void BindRotatedGrid(DataTable dt)
        {
            // The grid work is posted with BeginInvoke, so this method returns before the grid is
            // rebound. It also rebinds a caption-only copy when the date format changes.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    gvIndicatorsValues.BeginDataUpdate();
                    gvIndicatorsValues.Columns.Clear();
                    gcIndicatorsValues.DataSource = null;
                    gcIndicatorsValues.DataSource = dt;
                    // The first six columns are fixed on the left, cannot be moved or sorted, and
                    // are best-fitted. The table must have at least seven columns, because column
                    // 6 is selected below.
                    for (int i = 0; i < 6; i++)
                    {
                        GridColumn col = this.gvIndicatorsValues.Columns[i];
                        col.OptionsFilter.AllowFilter = false;
                        col.OptionsColumn.AllowMove = false;
                        col.OptionsColumn.AllowSort = DefaultBoolean.False;
                        col.BestFit();
                        col.Fixed = FixedStyle.Left;
                    }
                    // Value columns from index 6 on are read-only, use numeric display and start
                    // 90 wide. CollapsColumn restores this width in rotated mode.
                    for (int i = 6, count = gvIndicatorsValues.Columns.Count; i < count; i++)
                    {
                        GridColumn col = gvIndicatorsValues.Columns[i];
                        col.OptionsFilter.AllowFilter = false;
                        col.OptionsColumn.AllowEdit = false;
                        col.OptionsFilter.AllowFilter = false;
                        col.OptionsColumn.AllowGroup = DefaultBoolean.False;
                        col.OptionsColumn.AllowIncrementalSearch = false;
                        col.OptionsColumn.AllowMerge = DefaultBoolean.False;
                        col.OptionsColumn.AllowMove = false;
                        col.OptionsColumn.AllowSort = DefaultBoolean.False;
                        col.OptionsColumn.FixedWidth = false;
                        col.DisplayFormat.FormatType = FormatType.Numeric;
                        col.Width = 90;
                    }
                    gvIndicatorsValues.SelectCell(0, gvIndicatorsValues.Columns[6]);
                }
                finally
                {
                    this.gvIndicatorsValues.EndDataUpdate();
                    StopInProgressStates();
                    btnExportData.Enabled = true;
                    btnSetTime.Enabled = true;
                    btnData.Enabled = true;
                    this._isRotated = true;
                    ChangeSomeButtonsCaption();
                }
            }));

        }

        private void ToolStripMenuItemDisplayEmpty_Click(object sender, EventArgs e)
        {
            ShowHideEmpty();
        }


        /// <summary>
        /// 显示隐藏所有为空的行
        /// </summary>
        private void ShowHideEmpty()
        {
            // Does nothing when the value table is null or empty, and _isShowEmptyValue keeps its
            // current value in that case.
            DataView dv = _valueGridDataSource != null ? _valueGridDataSource.DefaultView : null;
            if (_valueGridDataSource != null && _valueGridDataSource.Rows.Count > 0)
            {
                if (!_isShowEmptyValue)//显示为空的数据行
                {
                    // Showing empty rows clears the filter, rebuilds the value list with empty
                    // entries, and merges indicator dates. The merge also refreshes
                    // _oriValueDateList through the out argument. The grid is then rebound from
                    // the rebuilt list.
                    _valueGridDataSource.DefaultView.RowFilter = null;
                    _isShowEmptyValue = true;
                    this.MacroIndicatorValueList =
                        UtilityDataHelp.GetMacroIndicatorValueListWithEmptyValue(this.MacroIndicatorValueList);
                    this.MacroIndicatorValueList = IndicatorsValueBLL.MergeIndicatorValueDate(this.MacroIndicatorValueList, out _oriValueDateList);

                    BindIndicatorValueGrid(MacroIndicatorValueList);
                }
                else//隐藏空数值行
                {
                    _isShowEmptyValue = false;
                    StringBuilder sb = new StringBuilder("not(", 64);
                    dv = this._valueGridDataSource.DefaultView;
                    // Builds a filter that keeps rows where any value column is non-null. With
                    // columns Date, A, B the expression is "not(A is null and B is null)". Column
                    // 0 (the date) is left out, and column names are inserted as they stand.
                    for (int i = 1; i < _valueGridDataSource.Columns.Count; i++)
                    {
                        string fieldName = null;
                        fieldName = _valueGridDataSource.Columns[i].ColumnName;
                        sb.AppendFormat(i != _valueGridDataSource.Columns.Count - 1 ? "{0} is null and " : "{0} is null)", fieldName);
                    }
                    dv.RowFilter = sb.ToString();
                    // ToTable copies only the rows that pass the filter into a new table, which
                    // replaces _valueGridDataSource. This means the hidden rows are dropped from
                    // the source, not just filtered out of view.
                    this._valueGridDataSource = dv.ToTable();
                    MacroIndicatorsResetAccrodingtoNewData();
                    BindIndicatorValueGrid(MacroIndicatorValueList);
                }
            }
        }

        private string GetFormatStr(List<MacroIndicatorValue> currValues)
        {
            string format = "yyyy-MM-dd";
            // Takes the lowest DataFrequency value among the indicators. currValues must not be
            // empty, since Min throws on an empty sequence, and every item needs a non-null
            // Indicator. Frequencies not listed in the switch keep the default "yyyy-MM-dd".
            DataFrequency maxCycle = currValues.Select(x => x.Indicator.CurrFrequency).Min();
            switch (maxCycle)
            {
                case DataFrequency.Unknow:
                case DataFrequency.DailyUpdate:
                case DataFrequency.WeeklyUpdate:
                case DataFrequency.TenDaysUpdate:
                case DataFrequency.HalfMonthUpdate:
                case DataFrequency.UnRegular:
                case DataFrequency.DailyUpdateExceptWeekEnd:
                    format = "yyyy-MM-dd";
                    break;
                case DataFrequency.MonthlyUpdate:
                case DataFrequency.SeasonUpdate:
                case DataFrequency.HalfYearUpdate:
                    format = "yyyy-MM";
                    break;
                case DataFrequency.YearUpdate:
                    format = "yyyy";
                    break;
            }
            return format;
        }

        private void ToolStripMenuItemSetDate_Click(object sender, EventArgs e)
        {
            btnSetTime_ItemClick(sender, null);
        }

        private void ToolStripMenuItemDateFormat_Click(object sender, EventArgs e)
        {
            //第一次弹出此窗体时，默认最新数据的格式窗口显示
            if (DateFormatWindow.Current.Tag == null && gvIndicatorsValues.RowCount > 0)
            {
                string firestDate = gvIndicatorsValues.GetRowCellValue(0, gvIndicatorsValues.Columns[0]) as string;
                if (firestDate == null)
                {
                    // The "as string" cast yields null for a cell that is missing or not a string,
                    // and that case ends the handler with an exception.
                    throw new ArgumentNullException("date");
                }
                if (firestDate.Length == 4)
                {
                    DateFormatWindow.Current.Tag = ConstValues.DateFormat[1];
                }
                else if (firestDate.Length == 7)
                {
                    DateFormatWindow.Current.Tag = ConstValues.DateFormat[3];
                }
                else if (firestDate.Length == 10)
                {
                    DateFormatWindow.Current.Tag = ConstValues.DateFormat[ConstValues.DateFormat.Length - 1];
                }
            }
            // The using block disposes DateFormatWindow.Current once the dialog has been handled.
            using (DateFormatWindow window = DateFormatWindow.Current)
            {
                if (window.ShowDialog(this) == DialogResult.OK)
                {
                    if (!_isRotated)
                    {
                        if (DateFormatWindow.Current.DataFormat != null)
                        {
                            // In normal layout only the display format of the date column changes;
                            // the data stays as it is.
                            gvIndicatorsValues.Columns[0].DisplayFormat.FormatString = DateFormatWindow.Current.DataFormat;
                            gvIndicatorsValues.Columns[0].DisplayFormat.Format = new CustomDateTimeFormatInfo();
                            gvIndicatorsValues.Columns[0].DisplayFormat.FormatType = FormatType.Custom;
                        }
                    }
                    else
                    {
                        if (DateFormatWindow.Current.DataFormat != null)
                        {
                            DataView dataView = gvIndicatorsValues.DataSource as DataView;
                            if (dataView != null && dataView.Table != null)  // dataView.Table should not be null
                            {  // 时间（列）未进行修改前
                                // In rotated layout the dates are column names, so the table is
                                // copied and each date column's caption is rewritten. Column names
                                // are left alone, which keeps SaveChangesOnRotateTable's
                                // positional mapping valid.
                                DataTable backupData = dataView.Table.Copy();
                                for (int i = 6, count = gvIndicatorsValues.Columns.Count; i < count; i++)
                                {
                                    DataColumn currentCol = backupData.Columns[i];

                                    var colName = currentCol.ColumnName;
                                    // A four-character year becomes 31 December of that year. A
                                    // seven-character year-month becomes the last day of that
                                    // month: the first of the month plus one month minus one day,
                                    // so February in a leap year gives the 29th. Text that
                                    // Convert.ToDateTime cannot parse throws.
                                    if (colName.Length == 4)
                                        colName = string.Format("{0}-{1}-{2}", colName, 12, 31);
                                    else if (colName.Length == 7)
                                    {
                                        DateTime tempCurrentDate = Convert.ToDateTime(colName);
                                        DateTime tempNextMonth = tempCurrentDate.AddMonths(1);
                                        colName = tempNextMonth.AddDays(-1).ToString("yyyy-MM-dd");
                                    }
                                    DateTime realColDatatime = Convert.ToDateTime(colName);
                                    currentCol.Caption = realColDatatime.ToString(DateFormatWindow.Current.DataFormat);
                                }
                                // Rebinding reapplies the rotated layout and widths, and leaves
                                // _isRotated true.
                                BindRotatedGrid(backupData);
                            }
                        }
                    }
                }
            }
        }

        private void ExpandColumn()
        {
            try
            {
                gvIndicatorsValues.BeginUpdate();
                int colCount = gvIndicatorsValues.Columns.Count;
                // Fixed columns are skipped: six in rotated mode, the date column in normal mode.
                // Expanding sets rotated value columns to CollapsColumnWidth and normal ones to
                // ExpandColumnWidth.
                int colIndex = _isRotated ? 6 : 1;
                int colInitWidth = _isRotated ? CollapsColumnWidth : ExpandColumnWidth;
                for (int i = colIndex; i < colCount; i++)
                {
                    gvIndicatorsValues.Columns[i].Width = colInitWidth;
                }
                // The menu text doubles as the width state that ToolStripMenuItemColumnWidth_Click
                // reads.
                ToolStripMenuItemColumnWidth.Text = "收缩列宽";
            }
            finally
            {
                gvIndicatorsValues.EndUpdate();
            }
        }

        private void CollapsColumn()
        {
            try
            {
                int colCount = gvIndicatorsValues.Columns.Count;
                gvIndicatorsValues.BeginUpdate();
                int colIndex = _isRotated ? 6 : 1;
                // Collapsing returns rotated value columns to BindRotatedGrid's width of 90 and
                // normal ones to CollapsColumnWidth.
                int colExpandWidth = _isRotated ? 90 : CollapsColumnWidth;
                for (int i = colIndex; i < colCount; i++)
                {
                    gvIndicatorsValues.Columns[i].Width = colExpandWidth;
                }
                ToolStripMenuItemColumnWidth.Text = "舒展列宽";
            }
            finally
            {
                gvIndicatorsValues.EndUpdate();
            }
        }


        private void ToolStripMenuItemColumnWidth_Click(object sender, EventArgs e)
        {
            // The text "舒展列宽" means the columns are currently collapsed, so they are expanded. Any
            // other text collapses them.
            if (ToolStripMenuItemColumnWidth.Text == "舒展列宽")
            {
                ExpandColumn();
            }
            else
            {
                CollapsColumn();
            }
        }
    }
}
