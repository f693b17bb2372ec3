/*
 * Turns loaded macro indicator series into grid columns and a DataTable, and drives the indicator
 * list grid, its drag reordering, button enabling, time filtering and export. Extracted values
 * pass through GenerateValueDataSourceContainsEmpty (AddUp, date merge, time cut), then
 * GetNormalGridCols and GetNormalGridData build a date column plus one value column per indicator.
 * MacroIndicatorsResetAccrodingtoNewData reads edited grid rows back into MacroIndicatorValueList.
 * NumDataFormats is indexed by grid column, with slot 0 for the date column, and is shared by
 * column building and GetSelectedDataTable. Drag reordering needs MouseDown to record _downHitInfo
 * and _startIndex before MouseMove starts the drag that DragDrop finishes through MoveRows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Reflection;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using System.Globalization;

using CyriTo;
using ZalroVo.Utility;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Entity;
using ZalroVo.BLL;
using ZalroVo.DAL;
using ZalroVo.Model.Entity;
using ZalroVo.Model.Constant;
using System.Globalization;

namespace ZalroVo
{
    /// <summary>
    /// this is the module for macro meterials maintance,including indicator basic information updating,cacluteing,graph and so on.
    /// </summary>
    public partial class MacroIndustryView : ControlBase, ILocateToWantedNode
    {
        #region 数据展示

        /// <summary>
        /// Returns one column per indicator plus the date column at index 0, so the array length is
        /// indicator count + 1. An empty valueList throws here, before the try block, because the
        /// first element is read outside it. An exception inside the try is only logged, and the
        /// array comes back with its remaining slots null.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn[] GetNormalGridCols(List<MacroIndicatorValue> valueList, string dateFormat)
        {
            int valueCount = valueList[0].SeriesValues.Count;
            int indicatorsCount = valueList.Count;
            var columnsList = new DevExpress.XtraGrid.Columns.GridColumn[indicatorsCount + 1];
            try
            {
                #region 处理列首部分数据
                // The header range string spans the first and last points of the first indicator
                // only, and every column header gets this same range.
                string beginEndTimeStr = valueList[0].SeriesValues[0].Key.ToString(_dateFormat) + "~"
                    + valueList[0].SeriesValues[valueCount - 1].Key.ToString(_dateFormat);
                // The first indicator's ResverNo, as text, becomes the numeric format string for
                // every column that has no chosen format yet.
                var rescerStr = string.Format("{0}", valueList[0].Indicator.ResverNo);
                // BeginInvoke posts this work to the UI thread and returns at once, so
                // _defaultNumDataFormat may still hold its old value when this method returns.
                this.BeginInvoke(new MethodInvoker(
                    () =>
                    {
                        this._dateCol.DisplayFormat.FormatString = dateFormat;
                        _defaultNumDataFormat = rescerStr;
                    }));

                columnsList[0] = this._dateCol;
            
                #endregion

                #region 处理列表部分数据

                // NumDataFormats is kept across loads, so a decimal format the user picked for a
                // column position survives re-extraction at the same index.
                if (NumDataFormats == null)
                {//决定小数点保留格式
                    NumDataFormats = new Uctrol.PopupWindow.FormatEntity[indicatorsCount + 1];
                }
                // A later load with more indicators grows the array and keeps the chosen formats.
                else if (NumDataFormats.Length < indicatorsCount + 1) Array.Resize(ref NumDataFormats, indicatorsCount + 1);

                // Column colIndex shows indicator colIndex - 1. Its FieldName VALUECOL_PREFIXNAME
                // + index must match the DataTable column names that GetNormalGridData builds.
                for (int colIndex = 1; colIndex < indicatorsCount + 1; colIndex++)
                {
                    int ind = colIndex - 1;
                    var col = new DevExpress.XtraGrid.Columns.GridColumn();
                    col.FieldName = VALUECOL_PREFIXNAME + ind;
                    var headerArr = GenHeaderTextArr(valueList[ind], beginEndTimeStr);
                    // Tag keeps the separate header lines, and Caption joins them with newlines,
                    // so a header shows one line per entry of GenHeaderTextArr.
                    col.Tag = headerArr;
                    col.Caption = string.Join(Environment.NewLine, headerArr);
                    col.VisibleIndex = colIndex;
                    col.Width = CollapsColumnWidth;
                    col.Visible = true;
                    col.OptionsColumn.AllowEdit = false;
                    col.OptionsFilter.AllowFilter = false;
                    col.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
                    col.OptionsColumn.AllowIncrementalSearch = false;
                    col.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
                    col.OptionsColumn.AllowMove = false;
                    col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                    col.OptionsColumn.FixedWidth = false;

                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    // Only an empty or missing slot gets the default format, so a format chosen
                    // earlier for this position is not overwritten.
                    if (NumDataFormats[colIndex] == null || string.IsNullOrEmpty(NumDataFormats[colIndex].Format))
                    {
                        NumDataFormats[colIndex] = new Uctrol.PopupWindow.FormatEntity(rescerStr);
                    }
                    col.DisplayFormat.FormatString = NumDataFormats[colIndex].Format;
                    columnsList[colIndex] = col;
                }

                #endregion
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
            return columnsList;
        }

        /// <summary>
        /// Here valueCount is the number of indicators and indicatorsCount is the number of series
        /// points, the opposite of what the names suggest. Dates come from the first indicator
        /// only, and every other indicator is read at the same index, so all series must be at
        /// least as long as the first, which the date merge in GenerateValueDataSourceContainsEmpty
        /// provides.
        /// </summary>
        private DataTable GetNormalGridData(List<MacroIndicatorValue> indicatorValues, string format)
        {
            int valueCount = indicatorValues.Count;
            int indicatorsCount = indicatorValues[0].SeriesValues.Count;
            var tableDataSource = new DataTable();
            tableDataSource.Columns.Add(DATECOL_FIELDNAME, typeof(string));//时间列
            for (int i = 0; i < valueCount; i++)
            {
                var colName = string.Format("{0}{1}", VALUECOL_PREFIXNAME, i);
                var col = tableDataSource.Columns.Add(colName, typeof(double));//指标数据列
                col.Caption = indicatorValues[i].Indicator.MacroName;
            }
            // Rows are added from the last series point to the first, so the table lists the
            // series in reverse order. MacroIndicatorsResetAccrodingtoNewData undoes this with
            // Reverse.
            for (int i = indicatorsCount - 1; i >= 0; i--)
            {
                DataRow row = tableDataSource.NewRow();
                KeyValuePair<DateTime, string> valuePair = indicatorValues[0].SeriesValues[i];
                DateTime date = valuePair.Key; ;
                row[DATECOL_FIELDNAME] = date.ToString(format);

                for (int j = 0; j < valueCount; j++)
                {
                    var colName = string.Format("{0}{1}", VALUECOL_PREFIXNAME, j);
                    var value = indicatorValues[j].SeriesValues[i].Value;
                    double tValue;
                    // An empty or non-numeric value becomes DBNull, so the double column shows a
                    // blank cell instead of failing the conversion. A numeric string is stored as
                    // is and converted by the DataTable.
                    if (!string.IsNullOrEmpty(value) && double.TryParse(value, out tValue))
                    {
                        row[colName] = value;
                    }
                    else
                    {
                        row[colName] = DBNull.Value;
                    }
                }
                tableDataSource.Rows.Add(row);
            }
            // AcceptChanges marks every row Unchanged, so later cell edits stand out from the
            // loaded state.
            tableDataSource.AcceptChanges();
            return tableDataSource;
        }

        /// <summary>
        /// Rebuilds each indicator's SeriesValues from the current grid table. Indicator i is read
        /// from table column i + 1 because column 0 holds the date text.
        /// </summary>
        private void MacroIndicatorsResetAccrodingtoNewData()
        {
            for (int i = 0; i < MacroIndicatorValueList.Count; i++)
            {
                List<KeyValuePair<DateTime, string>> seriesValues = new List<KeyValuePair<DateTime, string>>();
                foreach (DataRow row in _valueGridDataSource.Rows)
                {
                    string rowDate = row[0].ToString();
                    DateTime rowDateTime;
                    // The length of the date text decides the frequency. A 6 or 7 character month
                    // such as "2020-02" parses to 2020-02-01, then AddMonths(1).AddDays(-1) gives
                    // the month end, 2020-02-29.
                    if (rowDate.Length > 5 && rowDate.Length < 8)
                    {//说明是月度数据
                        var date = Convert.ToDateTime(rowDate);
                        rowDateTime = date.AddMonths(1).AddDays(-1);
                    }
                    else
                    {
                        // A text shorter than 5 characters is taken as a year, so "2020" becomes
                        // "2020-12-31". Any other length, such as a full date, is parsed as it
                        // stands, and an unparseable text throws FormatException.
                        if (rowDate.Length < 5)
                        {//说明是年度数据
                            rowDate = rowDate + "-12-31";
                        }
                        rowDateTime = Convert.ToDateTime(rowDate);
                    }
                    // A DBNull cell becomes an empty string through ToString, which
                    // GetNormalGridData turns back into DBNull on the next rebuild.
                    KeyValuePair<DateTime, string> newvalue = new KeyValuePair<DateTime, string>(rowDateTime, row[i + 1].ToString());

                    seriesValues.Add(newvalue);
                }
                // Reversing restores the original series order, because the table rows were
                // written last point first.
                seriesValues.Reverse();
                MacroIndicatorValueList[i].SeriesValues = seriesValues;
            }
        }

        /// <summary>
        /// Runs AddUp on each indicator, aligns the dates of all indicators, then applies
        /// _timeSettingResult. A null _timeSettingResult, set by btnGetIndicatorsValue_ItemClick,
        /// asks for the full range. An empty list takes the multi-indicator path.
        /// </summary>
        private List<MacroIndicatorValue> GenerateValueDataSourceContainsEmpty(List<MacroIndicatorValue> indicatorValues)
        {
            var retList = new List<MacroIndicatorValue>(1);
            // A single indicator skips the date merge after AddUp, and _oriValueDateList is left
            // untouched; the time-range cut still applies.
            if (indicatorValues.Count == 1)
            {//目前只处理只针对当前的单指标添加空行的情况
                MacroIndicatorValue tempMv = UtilityDataHelp.AddUp(indicatorValues[0]);
                retList.Add(tempMv);
                return IndicatorsValueBLL.CutValueListByTimeSetting(retList, _timeSettingResult);
            }
            else
            {
                retList.Capacity = indicatorValues.Count;
                foreach (var item in indicatorValues)
                {
                    var mv = UtilityDataHelp.AddUp(item);
                    retList.Add(mv);
                }
            }
            // The merge also returns the date list from before alignment through
            // _oriValueDateList, which this multi-indicator path replaces.
            retList = IndicatorsValueBLL.MergeIndicatorValueDate(retList, out _oriValueDateList);
            retList = IndicatorsValueBLL.CutValueListByTimeSetting(retList, _timeSettingResult);

            return retList;
        }

        /// <summary>
        /// 生成列首信息的字符串数组
        /// </summary>
        /// <param name="macroIndicatorValue"></param>
        /// <param name="beginendTimeStr"></param>
        /// <returns></returns>
        private string[] GenHeaderTextArr(MacroIndicatorValue macroIndicatorValue, string beginendTimeStr)
        {
            // The order of the six entries sets the order of the header lines: name, frequency,
            // unit, ID, time range, update time.
            return new[] { macroIndicatorValue.Indicator.MacroName, macroIndicatorValue.Indicator.CurrentFrequencyText, macroIndicatorValue.Indicator.Unit, macroIndicatorValue.Indicator.MacroID, beginendTimeStr, macroIndicatorValue.Indicator.UpdateTime };
        }
        #endregion
        /// <summary>
        /// Load-in handler; it only forwards to LoadInAction.
        /// </summary>
        void MacroIndustryView_LoadIn(object sender, EventArgs e)
        {
            LoadInAction();
        }

        /// <summary>
        /// 从其他界面跳转而来的数据
        /// </summary>
        private void ReloadLeftPartByAimIndicator()
        {
            // The top buttons are loaded before the tree is located. _selectNodesInfo then holds
            // the target code and parent code that LocateWantedNode uses to find the node.
            LoadTopButtons();
            _selectNodesInfo = new object[] { Parameters["code"], Parameters["pcode"] };
            LocateWantedNode(_currTreeType, false);
        }
        /// <summary>
        /// Load order matters: the grid events are wired and the export fields set up before the
        /// tree loads, and _currTreeType must be set before either tree path runs.
        /// </summary>
        private void MacroIndustryView_Load(object sender, EventArgs e)
        {
            this.panel1.Width = base.App.TreeWidth;
            Initial();
            // An empty ContextMenuStrip replaces the editor's built-in text menu, so a right click
            // shows nothing there.
            repositoryItemTextEdit2.ContextMenuStrip = new ContextMenuStrip(); //To remove the ContextMenu
            gvIndicators.MouseDown += GvIndicatorsMouseDown;
            gvIndicators.MouseMove += GvIndicatorsMouseMove;
            gcIndicators.DragDrop += GcIndicatorsDragDrop;
            gcIndicators.DragOver += GcIndicatorsDragOver;
            gvIndicatorsValues.CellValueChanged += gvIndicatorsValues_CellValueChanged;
            InitIndicatorItems();
            // 外壳在载入前给出 modType：按它显示对应的指标树
            _currTreeType = GetInitTreeType();
            // Both "pcode" and "code" must be present to take the jump path. Otherwise the default
            // tree zone loads.
            if (Parameters != null && Parameters["pcode"] != null && Parameters["code"] != null)
            {//从其他界面跳转过来的
                ReloadLeftPartByAimIndicator();
            }
            else
            {
                LoadLeftTreeZone();
            }
            try
            {
                // The grid localizer swap is queued to run after the current message finishes.
                // Only a failure in SetValueGridFirstCol, or in queuing it, reaches the catch.
                this.BeginInvoke(new MethodInvoker(
                    () =>
                    {
                        DevExpress.XtraGrid.Localization.GridLocalizer.Active = new XtraGridLocalizer();
                    }));

                SetValueGridFirstCol();
            }
            catch
            {
                CustomEMMessageBox.Show("854: 升级维护中", MessageBoxFormType.Information);
            }
            //屏蔽数据源合并功能
            this.btnIndicarosMerge.Visibility = BarItemVisibility.Never;
            this.ToolStripMenuItemIndicatorMerge.Visible = false;
        }
        #region 左部树状菜单左击和右击控制

        /// <summary>
        /// Moves within the top 20 pixels, the header band, never start a drag. A drag starts only
        /// with the left button held after a MouseDown that hit a column.
        /// </summary>
        private void GvIndicatorsMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Y <= 20)
            {//表头位置
                return;
            }
            if (e.Button == MouseButtons.Left && _downHitInfo != null && _downHitInfo.Column != null)
            {
                _selectRows = gvIndicators.GetSelectedRows();
                // The drag start index is the first selected row, or -1 when nothing is selected,
                // which MoveRows then rejects.
                _startIndex = _selectRows.Length == 0 ? -1 : _selectRows[0];
                var dragSize = SystemInformation.DragSize;
                // The drag threshold is a DragSize rectangle centred on the press point. With a
                // 4x4 drag size the pointer must leave the square from 2 pixels before to 2 pixels
                // after the press point on each axis.
                Rectangle dragRect = new Rectangle(new Point(_downHitInfo.HitPoint.X - dragSize.Width / 2,
                    _downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                if (!dragRect.Contains(new Point(e.X, e.Y)) && _downInfo != null)
                {
                    // DoDragDrop blocks until the drop ends. Clearing the press state afterwards
                    // stops the next move from starting a second drag.
                    gcIndicators.DoDragDrop(_downInfo, DragDropEffects.All);
                    _downHitInfo = null;
                    _downInfo = null;
                }
            }
        }

        private void GvIndicatorsMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _downHitInfo = gvIndicators.CalcHitInfo(e.X, e.Y);
                // _downInfo is null when the focused row is not a MacroIndicator, and MouseMove
                // then never starts a drag.
                _downInfo = gvIndicators.GetFocusedRow() as MacroIndicator;
                _startIndex = gvIndicators.FocusedRowHandle;
                gcIndicators.AllowDrop = true;
            }
            else if (e.Button == MouseButtons.Right)
            {//右击后变换角色选中行数目
                UpdateWhenIndicatorGridChange();
            }
        }

        /// <summary>
        /// Enables actions by the selected indicators. When the grid is sorted, view row handles
        /// are mapped to data source indices first, so they index the bound list correctly.
        /// </summary>
        private void SetEnableButtons()
        {
            var selRows = gvIndicators.GetSelectedRows();
            if (gvIndicators.SortedColumns.Count > 0)
            {
                List<int> realRows = new List<int>();
                foreach (int row in selRows)
                {
                    var realRow = gvIndicators.ViewRowHandleToDataSourceIndex(row);
                    realRows.Add(realRow);
                }
                selRows = realRows.ToArray();
            }
            var indicators = gvIndicators.DataSource as List<MacroIndicator>;
            if (indicators != null)
            {
                foreach (int selRow in selRows)
                {
                    // A selected row with neither MacroID nor MacroCode disables the calculation
                    // buttons. Fetching values then stays enabled only when more than one row is
                    // selected.
                    if (string.IsNullOrEmpty(indicators[selRow].MacroID) && string.IsNullOrEmpty(indicators[selRow].MacroCode))
                    {
                        SetEnableForSomeButtons(false);
                        ToolStripMenuItemGetValue.Enabled = btnGetIndicatorsValue.Enabled = selRows.Length > 1;
                        return;
                    }
                    ToolStripMenuItemGetValue.Enabled = btnGetIndicatorsValue.Enabled = true;
                }
                // Reached when no selected row lacks both IDs, including when nothing is selected,
                // in which case the fetch buttons keep their current state.
                SetEnableForSomeButtons(true);
            }
        }
        /// <summary>
        /// 需要特殊处理的按钮
        /// </summary>
        /// <param name="enable"></param>
        private void SetEnableForSomeButtons(bool enable)
        {
            // Chained assignment that gives every listed menu item the same enable state in one
            // statement.
            ToolStripMenuItemAddToCustom.Enabled = ToolStripMenuItemEditDW.Enabled =
                ToolStripMenuItemFrequence.Enabled = ToolStripMenuItemComputVariance.Enabled = ToolStripMenuItemSum.Enabled = ToolStripMenuItemModifyYun.Enabled
                = ToolStripMenuItemIndex.Enabled = ToolStripMenuItemMathFunction.Enabled = ToolStripMenuItemColumnAdjust.Enabled = ToolStripMenuItem.Enabled = ToolStripMenuItemMultiIndicator.Enabled = ToolStripMenuItemIndicatorCopy.Enabled = enable;
            btnEditUnit.Enabled = enable;
            ToolStripMenuItemColumnAdjust.Enabled = enable;

            btnChangeFrequency.Enabled = enable;
            btnCalculChanges.Enabled = enable;
            btnSum.Enabled = enable;
            btnAverage.Enabled = enable;
            btnIndex.Enabled = enable;
            btnIndex.Enabled = enable;
            btnMathMehod.Enabled = enable;
            btnMutiIndicatorCalculte.Enabled = enable;
            btnIndicatorCopy.Enabled = enable;
            btnAddNewRow.Enabled = enable;
            btnPostpone.Enabled = enable;
            btnMakeupZone.Enabled = enable;
            btnReplace.Enabled = enable;
            btnCutByTime.Enabled = enable;
            barButtonItem33.Enabled = enable;
            btnIndicarosMerge.Enabled = enable;
            btnRound.Enabled = enable;
            btnZoneSum.Enabled = enable;
            btnStandard.Enabled = enable;
            btnCalcaulateWithIndicator.Enabled = enable;
            btnCalculateWithConst.Enabled = enable;
            btnColumnAdjust.Enabled = enable;
            btnIndicatorCalculate.Enabled = enable;
        }
        /// <summary>
        /// 拖曳时退到左侧面板上面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GcIndicatorsDragOver(object sender, DragEventArgs e)
        {
            // Always reports Move, so a drop is accepted anywhere over the indicator grid.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// 拖曳至左侧树状面板内
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GcIndicatorsDragDrop(object sender, DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates. Subtracting panel2's screen position, and a
            // further 27 pixels vertically, turns them into grid coordinates for the hit test. A
            // drop outside any row gives a negative handle, which MoveRows ignores.
            Point point = base.PointToScreen(panel2.Location);
            _upHitInfo = gvIndicators.CalcHitInfo(new Point(e.X - point.X, e.Y - point.Y - 27));
            var targetIndex = _upHitInfo.RowHandle;
            e.Effect = DragDropEffects.Move;
            MoveRows(targetIndex);
        }

        /// <summary>
        /// 进行行位置交换
        /// </summary>
        /// <param name="targetIndex"></param>
        private void MoveRows(int targetIndex)
        {
            if (gvIndicators.SortedColumns.Count > 0)
            {
                _indicatorGridDataSource = GvindicatorsSortHandle();
                gvIndicators.ClearSorting();
            }
            if (_startIndex == targetIndex)
            {
                return;
            }
            if (_startIndex < 0 || _startIndex >= gvIndicators.RowCount)
            {
                return;
            }
            if (targetIndex < 0 || targetIndex >= gvIndicators.RowCount)
            {
                return;
            }

            // Splits the list, in order, into clones of the rows selected at drag start and clones
            // of all other rows. The selected block is then inserted as one unit.
            var startItem = new List<MacroIndicator>();
            startItem.AddRange(_indicatorGridDataSource);
            var filterStartItem = new List<MacroIndicator>(startItem.Count);
            var filterMoveUpItems = new List<MacroIndicator>(_selectRows.Length);
            if (startItem != null && startItem.Count > 0)
            {
                var rowsList = _selectRows.ToList();
                for (var i = 0; i < startItem.Count; i++)
                {
                    if (rowsList.Contains(i))
                    {
                        filterMoveUpItems.Add((MacroIndicator)startItem[i].Clone());
                    }
                    else
                    {
                        filterStartItem.Add((MacroIndicator)startItem[i].Clone());
                    }
                }
            }
            // Moving down shifts the target up by the block size minus one. With A B C D E, B and
            // C selected, and a drop on D at index 3, the target becomes 2 and the result is A D B
            // C E. Dropping on A at index 0 gives B C A D E.
            if (targetIndex >= _startIndex)
            {
                targetIndex -= filterMoveUpItems.Count - 1;
            }

            filterStartItem.InsertRange(targetIndex, filterMoveUpItems);
            BindData2Grid(gcIndicators, gvIndicators, filterStartItem);
            _indicatorGridDataSource = filterStartItem;
            //解决选中项破坏的问题
            gvIndicators.FocusedRowHandle = targetIndex;
            gvIndicators.ClearSelection();
            gvIndicators.SelectRows(targetIndex, targetIndex + filterMoveUpItems.Count - 1);
        }

        /// <summary>
        /// Initial
        /// </summary>
        public void Initial()
        {
            MongoRetriver.IsActive = true;
            MongoDBConstant.IsActive = true;
            InitMenuImage();
            SetFormalButtons(gvIndicators.SelectedRowsCount > 0);
            btnEditFormular.Enabled = false;
            ToolStripMenuItemEditFormular.Enabled = false;
            var tempImage = Properties.Resources.Template_ImageCollection;
        }

        /// <summary>
        /// Idle
        /// </summary>
        public void Application_Idle(object sender, EventArgs e)
        {
            InitMenuImage();
            MongoRetriver.IsActive = true;
            MongoDBConstant.IsActive = true;
            SetFormalButtons(gvIndicators.SelectedRowsCount > 0);
            btnEditFormular.Enabled = false;
            ToolStripMenuItemEditFormular.Enabled = false;
            var tempImage = Properties.Resources.Template_ImageCollection;
            Application.Idle -= Application_Idle;
        }




        /// <summary>
        /// 点击时聚焦所在列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gcIndicatorsValues_MouseDown(object sender, MouseEventArgs e)
        {
            // Focuses the column under the cursor on any mouse press that hits a column.
            var hitInfo = gvIndicatorsValues.CalcHitInfo(e.Location);
            if (hitInfo != null && hitInfo.Column != null)
            {
                gvIndicatorsValues.FocusedColumn = hitInfo.Column;
            }
        }
        /// <summary>
        /// Needs at least one selected indicator. The first time the window opens with this view,
        /// and later with the previous result so it starts from that range. Only OK stores the new
        /// range and re-extracts.
        /// </summary>
        private void btnSetTime_ItemClick(object sender, ItemClickEventArgs e)
        {
            var indicators = GetCurrSelectedIndicators();
            if (indicators == null || indicators.Count == 0)
            {
                return;
            }
            if (_timeSettingResult == null)
            {
                using (TimeSetWindow filterwin = new TimeSetWindow(this))
                {
                    if (filterwin.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        _timeSettingResult = filterwin.TimeSettingResult;
                        ExtratValueData();
                    }
                }
            }
            else
            {
                using (TimeSetWindow filterwin = new TimeSetWindow(_timeSettingResult))
                {
                    if (filterwin.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        _timeSettingResult = filterwin.TimeSettingResult;
                        ExtratValueData();
                    }
                }
            }
        }

        private void btnExportData_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export();
        }
        /// <summary>
        /// 初始化导出字段列表
        /// </summary>
        private void InitIndicatorItems()
        {
            if (DicIndicatorItems == null)
            {
                DicIndicatorItems = new Dictionary<string, bool>();
            }
            if (DicIndicatorItems.Count == 0)
            {
                DicIndicatorItems.Add("国家", true);
                DicIndicatorItems.Add("表名", true);
                DicIndicatorItems.Add("指标名称", true);
                DicIndicatorItems.Add("频率", true);
                DicIndicatorItems.Add("单位", true);
                DicIndicatorItems.Add("指标ID", true);
                DicIndicatorItems.Add("时间区间", true);
                DicIndicatorItems.Add("更新时间", true);
                DicIndicatorItems.Add("来源", true);
            }
            else
            {
                DicIndicatorItems["国家"] = true;
                DicIndicatorItems["表名"] = true;
                DicIndicatorItems["指标名称"] = true;
                DicIndicatorItems["频率"] = true;
                DicIndicatorItems["单位"] = true;
                DicIndicatorItems["指标ID"] = true;
                DicIndicatorItems["时间区间"] = true;
                DicIndicatorItems["更新时间"] = true;
                DicIndicatorItems["来源"] = true;
            }
        }

        /// <summary>
        /// The template name is looked up by TreeType, so a tree type with no entry throws
        /// KeyNotFoundException. The export window is modal, topmost and owned by
        /// ConstValues.CurrForm.
        /// </summary>
        private void Export()
        {
            string exportShellName = MongoDBConstant.DictMoudleTempleteName[this.TreeType];//下载模板名称
            using (ExportFileWindow expt = new ExportFileWindow(exportShellName, this))
            {
                expt.TopMost = true;
                expt.ShowDialog(ConstValues.CurrForm);
            }
        }
        /// <summary>
        /// 获取选中列数据组成的DATATable
        /// </summary>
        /// <returns></returns>
        public DataTable GetSelectedDataTable()
        {
            if (!IsMultySelected)
            {
                return null;
            }
            var selCells = gvIndicatorsValues.GetSelectedCells();
            List<string> strList = new List<string>();
            List<int> rows = new List<int>();
            List<int> cols = new List<int>();
            DataTable copyDataTable = new DataTable();
            foreach (var cell in selCells)
            {
                // Each selected cell is recorded as "row,column" in source table coordinates.
                // Without rotation the grid row handle and absolute column index are used as they
                // are.
                if (!_isRotated)
                {
                    strList.Add(string.Format("{0},{1}", cell.RowHandle, cell.Column.AbsoluteIndex));
                    if (!rows.Contains(cell.RowHandle))
                    {
                        rows.Add(cell.RowHandle);
                    }
                    if (!cols.Contains(cell.Column.AbsoluteIndex))
                    {
                        cols.Add(cell.Column.AbsoluteIndex);
                    }
                }
                else
                {//如果IsRotated,则rowhandle对应cols，column对应rows
                    // In the rotated view the first six grid columns are header entries, so column
                    // index - 6 gives the source row, and row handle + 1 gives the source column,
                    // past the date column.
                    if (cell.Column.AbsoluteIndex >= 6)//前六行是固定属性的行首
                    {
                        strList.Add(string.Format("{0},{1}", cell.Column.AbsoluteIndex - 6, cell.RowHandle + 1));
                        if (!rows.Contains(cell.Column.AbsoluteIndex - 6))
                        {
                            rows.Add(cell.Column.AbsoluteIndex - 6);
                        }
                        if (!cols.Contains(cell.RowHandle + 1))
                        {
                            cols.Add(cell.RowHandle + 1);
                        }
                    }
                }
            }
            rows.Sort();
            cols.Sort();//rows和cols都是按照第0列或者第0行相对位置排序的列表
            // After sorting, a 0 can only be in the first position, so RemoveAt(0) drops the date
            // column, which is always added separately.
            if (cols.Contains(0))
            {//应该永不为真，这是为了防止选中列表头而增加的防护
                cols.RemoveAt(0);
            }
            DataColumn dc = new DataColumn(_valueGridDataSource.Columns[0].ColumnName, _valueGridDataSource.Columns[0].DataType);
            copyDataTable.Columns.Add(dc);
            int cCount = cols.Count + 1;
            for (int i = 1; i < cCount; i++)
            {
                var colIndex = cols[i - 1];
                dc = new DataColumn(_valueGridDataSource.Columns[colIndex].ColumnName, typeof(double));
                copyDataTable.Columns.Add(dc);
            }
            int rowCount = rows.Count;
            try
            {
                for (int i = 0; i < rowCount; i++)
                {
                    DataRow dr = copyDataTable.NewRow();
                    dr[0] = _valueGridDataSource.Rows[rows[i]][0];//第一个总是始终要的
                    for (int j = 1; j < cCount; j++)
                    {
                        var colIndex = cols[j - 1];
                        if (strList.Contains(string.Format("{0},{1}", rows[i], colIndex)))
                        {
                            double tValue;
                            if (double.TryParse(_valueGridDataSource.Rows[rows[i]][colIndex].ToString(), out tValue))
                            {
                                // Values are rounded to the column's ReserveLength. Otherwise the
                                // digits after the first character of the default format are used,
                                // so a format like "F3" gives 3 decimals.
                                if (NumDataFormats[colIndex] != null && !string.IsNullOrEmpty(NumDataFormats[colIndex].Format))
                                {
                                    dr[j] = Math.Round(tValue, NumDataFormats[colIndex].ReserveLength);
                                }
                                else
                                {
                                    dr[j] = Math.Round(tValue, int.Parse(_defaultNumDataFormat.Substring(1)));
                                }
                            }
                            else
                            {
                                dr[j] = DBNull.Value;
                            }
                        }
                        else
                        {
                            dr[j] = DBNull.Value;
                        }
                    }
                    copyDataTable.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                
                Logger.Write(ex);
                // The exception is logged and rethrown, so the caller still sees the failure.
                throw;
            }
            return copyDataTable;
        }
        #endregion
        private void gvIndicators_RowCountChanged(object sender, EventArgs e)
        {
            // Extraction, time setting and modification actions are enabled only while the
            // indicator grid has rows. The tree container's extract button is updated only when
            // the current tree type has a container.
            bool enable = gvIndicators.RowCount > 0;
            if (_dicTreeZoneMap.TryGetValue(_currTreeType, out _currTreeContainer))
            {
                this._currTreeContainer.tlIndicators.barButtonItemExtractData.Enabled = enable;
            }
            btnGetIndicatorsValue.Enabled = enable;
            btnSetTime.Enabled = enable;
            ToolStripMenuItemSetDate.Enabled = enable;
            btnIndicataor.Enabled = enable;
            bt_Modiy.Enabled = enable;
            bt_SavMod.Enabled = enable;
            UpdateWhenIndicatorGridChange();
        }

        private void gvIndicators_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            UpdateWhenIndicatorGridChange();
        }

        private void gvIndicators_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            UpdateWhenIndicatorGridChange();
        }
        /// <summary>
        /// 根据条目改变ui按钮等的状态
        /// </summary>
        private void UpdateWhenIndicatorGridChange()
        {
            ChangeLabelInfo();
            SetFormalButtons(gvIndicators.SelectedRowsCount > 0);
            var indicators = GetCurrSelectedIndicators();
            bool enable = indicators != null && indicators.Count > 0 && indicators.TrueForAll(x => x.Formulas != null);
            btnEditFormular.Enabled = enable;
            ToolStripMenuItemEditFormular.Enabled = enable;
        }

        private void btnGetIndicatorsValue_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clearing the time setting makes extraction use the full date range.
            _timeSettingResult = null;
            ExtratValueData();
        }

        private void gridView_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // Data rows show 1-based numbers. The top-left indicator cell shows the header text,
            // and other negative handles keep their default text.
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (e.Info.IsTopMost)
            {
                e.Info.DisplayText = "序号";
            }
        }

        private void xtraTabControl2_TabPageSelectionChanged(CyriTo.EMTabPageChangedEventArgs e)
        {
            //切换显示界面
            SwitchScreen(xtraTabControl2.SelectedTabPageIndex);
        }

        /// <summary>
        /// 清除所有项
        /// 这个是直接删除掉在内存中的匹配项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemClearAll_Click(object sender, EventArgs e)
        {
            // Selecting all rows before the delete removes every indicator row through the view.
            gvIndicators.SelectAll();
            gvIndicators.DeleteSelectedRows();
        }
    }
}
