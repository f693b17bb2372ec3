/*
 * Hosts the macro indicator workspace: it reads the module type and jump action from Parameters,
 * registers two user-data sync services, builds a search box, and fills an indicator grid
 * (gvIndicators) and a value grid (gvIndicatorsValues). Indicators reach the indicator grid
 * through BindOtherIndicatorsGrid and AppendDataToIndicatorGrid. Each value cell's display text is
 * formatted from the matching indicator in MacroIndicatorValueList, using a lazily built
 * NumDataFormats array. _isRotated switches the value grid between two layouts: in one the header
 * columns run up to absolute index 5 and values start at 6, in the other only column 0 is a
 * header. The mouse and selection handlers share selectColIndexs, firstSelectColumn,
 * firstSelectCellLocation and _originalCellValue to manage column and cell selection and to enable
 * or disable menu buttons. Parameters["modType"] must be set before GetInitTreeType or
 * InitializeSearchTextBox run, because both depend on _currTreeType.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using CyriTo;
using LanraVel;
using ZalroVo.Entity;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol;
using PopupWindow = ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Uctrol.CustomUserControl;
using ZalroVo.Utility;
using DraviNix;


namespace ZalroVo
{
    public partial class MacroIndustryView : ControlBase, ILocateToWantedNode
    {
        #region 属性

        /// <summary>
        /// Wraps _currTreeType, which GetInitTreeType also overwrites whenever
        /// Parameters["modType"] is present, so a value set here can be replaced by the next search
        /// callback or LoadInAction.
        /// </summary>
        public MacroDataType TreeType { get { return _currTreeType; } set { _currTreeType = value; } }

        public string CustMyTempletePath { get { return CsmDefineFloder.TempletePath.UserTempleteObjPath; } }

        /// <summary>
        /// Returns the list AppendDataToIndicatorGrid last built and passed to BindData2Grid as the
        /// indicator grid's source.
        /// </summary>
        public List<MacroIndicator> IndicatorGridDataSource
        {
            get { return _indicatorGridDataSource; }
        }

        public MacroIndicator IndicatorGridFocusedIndicator
        {
            // The focused row is read through the view, so sorting does not change which
            // indicator is returned. Returns null when no row is focused.
            get { return gvIndicators.GetRow(gvIndicators.FocusedRowHandle) as MacroIndicator; }
        }
        /// <summary>
        /// GvIndicatorsValuesCustomDrawCell indexes this list to pick each indicator's number
        /// format, so its order must match the indicator order in the value grid.
        /// </summary>
        public List<MacroIndicatorValue> MacroIndicatorValueList { get { return macroIndicatorValueList; } set { macroIndicatorValueList = value; } }

        /// <summary>
        /// Rebuilt on every read; the setter's value is only kept until the next get.
        /// </summary>
        public override object[,] ExcelValues
        {
            get
            {
                if (_valueGridDataSource == null) return null;

                // The export works on a copy of the table rather than on the live grid source.
                var valueTable = _valueGridDataSource.Copy();

                // Cleared first so that an empty table returns null instead of an array from an
                // earlier export or an earlier set.
                _excelValues = null;
                if (valueTable != null && valueTable.Rows.Count > 0)
                {
                    var headerSource = ConstValues.DicOfficeValueGridHeader;
                    // Column captions come from GetNormalColumnTitles over the office header map
                    // and are passed with the view to the export service, which turns them into a
                    // two-dimensional array.
                    var captionFields = GetNormalColumnTitles(headerSource, false);
                    _excelValues = ClientCallBack.GetInstance().ExportService.ConvertDataViewToArray(valueTable.DefaultView, captionFields);
                }
                return _excelValues;
            }
            set { _excelValues = value; }
        }

        /// <summary>
        /// 右键打开新建模板窗口的操作标记
        /// </summary>
        PopupWindow.BeforeOpenTemplateAction Action = PopupWindow.BeforeOpenTemplateAction.Na;

        /// <summary>
        /// 获取图表显示控件
        /// </summary>
        public ChartControl PaintChartControl
        {
            get
            {
                return _chartControl;
            }
        }
        #endregion

        #region 字段

        Stopwatch sw = new Stopwatch();
        string _threadID = string.Empty;
        /// <summary>
        ///纪录指标列的原始值
        /// </summary>
        Dictionary<string, object> _originalCellValue = new Dictionary<string, object>();


        private int _pID = -1;

        /// <summary> 是否需要重新绘图，添加和删除指标时为ture，其他时候为false</summary>
        internal volatile bool _isNeedRePaint = true;

        /// <summary>
        /// 记录新增的模板（右键-新建，转换，另存为）
        /// </summary>
        private Dictionary<string, List<MacroIndicator>> newAddedTemplates = new Dictionary<string, List<MacroIndicator>>(); 

        /// <summary>
        /// Absolute indexes of value-grid columns selected whole through header clicks. MouseUp
        /// adds or toggles entries, and it guards each add, so an index appears at most once.
        /// MouseDown and any non-header MouseUp clear the list.
        /// </summary>
        private List<int> selectColIndexs = new List<int>();
        #endregion



        #region Constructor



        /// <summary>
        /// Every step runs inside one try block, so an exception from InitializeComponent or from a
        /// registration is not thrown to the caller; the warning below is shown instead.
        /// </summary>
        public MacroIndustryView()
        {
            try
            {
                InitializeComponent();

                LoadIn += MacroIndustryView_LoadIn;
                // 模板与自定义指标随用户数据同步（上传取 GetCommand，下载应答交 SetCommand 写回）
                DraviNix.ClientCallBack.GetInstance().UserDataSync.Register("IndicatorsUserInfoService", new BLL.IndicatorsUserInfoService());
                DraviNix.ClientCallBack.GetInstance().UserDataSync.Register("UserIndicatorsService", new BLL.UserIndicatorsService());

                DoubleBuffered = true;
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//避免图表选中拖动出现抖动的情况
            }
            catch
            {
                // The exception itself is discarded and only this warning is shown.
                CustomEMMessageBox.Show("242: 升级维护中", MessageBoxFormType.Warning);
            }

        }
        /// <summary>
        /// Builds the search text box and the search button inside a top-docked panel. It reads
        /// _currTreeType to pick the search type, so the tree type must already be known when this
        /// runs.
        /// </summary>
        private void InitializeSearchTextBox()
        {
            searchTextBox = new SearchIndicatorTextBox();
            searchTextBox.Size = new Size(320, 24);
            searchTextBox.Location = new Point(5, 5);
            searchTextBox.Classify = true;
            searchTextBox.Visible = true;
            // Grey placeholder text; searchTextBox_Enter compares against this exact string, so
            // both literals must be changed together.
            searchTextBox.Text = "请输入关键字查找指标";
            searchTextBox.ForeColor = Color.Gray;
            searchTextBox.RegisterSearchCallBack(OnSearchCallBack);
            searchTextBox.Enter += searchTextBox_Enter;
            //搜索的type根据模块的不同进行传入
            searchTextBox.SearchType = MongoDBConstant.DictSearchType[_currTreeType];
            searchTextBox.Margin = new Padding(0);
            searchTextBox.Multiline = true;
            searchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            searchTextBox.Font = new System.Drawing.Font(searchTextBox.Font.FontFamily, 11);

            btnTopSearch = new PopupWindow.ImageButton();
            btnTopSearch.BackgroundImageLayout = ImageLayout.Stretch;
            btnTopSearch.ButtonEnabled = true;
            btnTopSearch.ButtonState = ZalroVo.Uctrol.PopupWindow.ButtonState.Button_UP;
            btnTopSearch.FlatAppearance.BorderSize = 0;
            btnTopSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnTopSearch.ForeColor = System.Drawing.Color.Black;
            // The button, at x 284 with width 40 (284 to 324), lies over the right end of the
            // 320-wide text box placed at x 5 (5 to 325).
            btnTopSearch.Location = new System.Drawing.Point(284, 5);
            btnTopSearch.Margin = new System.Windows.Forms.Padding(0);
            btnTopSearch.Name = "btnTopSearch";
            btnTopSearch.Size = new System.Drawing.Size(40, 24);
            btnTopSearch.Text = "查找";
            btnTopSearch.UseVisualStyleBackColor = true;
            btnTopSearch.Click += btnTopSearch_Click;
            btnTopSearch.Init();


            searchPanel = new System.Windows.Forms.Panel();
            searchPanel.Size = new System.Drawing.Size(330, 34);
            searchPanel.Margin = new System.Windows.Forms.Padding(0);
            searchPanel.Padding = new System.Windows.Forms.Padding(0);
            searchPanel.Location = new Point(0, 0);
            searchPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            searchPanel.Dock = DockStyle.Top;
            searchPanel.Controls.Add(searchTextBox);
            searchPanel.Controls.Add(btnTopSearch);
            panel1.Controls.Add(searchPanel);
            // Without this the text box, added first, could be drawn over the overlapping button.
            btnTopSearch.BringToFront();
        }

        //直接跳转到指标
        private void btnTopSearch_Click(object sender, EventArgs e)
        {
            OpenSelectIndexForm();
        }

        /// <summary>
        /// Runs only on the first focus, because it unsubscribes itself. Later, text that happens
        /// to equal the placeholder is kept.
        /// </summary>
        void searchTextBox_Enter(object sender, EventArgs e)
        {
            //首次点击searchTextBox时，若默认文字为“请输入关键字查找指标”，则清空输入框
            if (searchTextBox.Text.Equals("请输入关键字查找指标"))
            {
                searchTextBox.Text = string.Empty;
            }
            searchTextBox.Enter -= this.searchTextBox_Enter;
            // The colour switches to black even when the text was already something other than the
            // placeholder.
            searchTextBox.ForeColor = Color.Black;
        }

        /// <summary>
        /// Only url is read. modType, code and pcode are pulled from its query parameters into
        /// Parameters. The tree type is then re-derived, and the left part is reloaded only when
        /// both code and pcode are non-empty.
        /// </summary>
        public void OnSearchCallBack(string label, string name, string path, string pathCode, string topicIndicator, string typeName, string url)
        {
            //功能号字符串
            Parameters["modType"] = LanraVel.UrlHelper.GetParamValue(url, "modType");
            string code = LanraVel.UrlHelper.GetParamValue(url, "code");
            var pcode = LanraVel.UrlHelper.GetParamValue(url, "pcode");
            Parameters["code"] = code;
            Parameters["pcode"] = pcode;
            // GetInitTreeType parses the new modType without regard to case. Enum.Parse throws for
            // a name that is not a MacroDataType member.
            _currTreeType = GetInitTreeType();


            if (Parameters != null && !string.IsNullOrEmpty(Parameters["pcode"].ToString()) && !string.IsNullOrEmpty(Parameters["code"].ToString()))
            {
                //从搜索栏进来，要新建模板选中指标然后发送给父容器要显示的指标信息
                ReloadLeftPartByAimIndicator();
            }
        }

        private void btnHelperDoc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string path = "http://help.example/Help/经济数据库使用帮助文档.pdf";
            // If the document viewer cannot be started, the exception is swallowed and the click
            // does nothing.
            try
            {
                Process.Start(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 重绘表格数值的格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GvIndicatorsValuesCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // In every column except absolute index 0, a null or empty value is shown as
            // ConstValues.DbNullValue and no number format is applied.
            if (e.Column.AbsoluteIndex > 0)
            {
                if (e.CellValue == null || string.IsNullOrEmpty(e.CellValue.ToString()))
                {
                    e.DisplayText = ConstValues.DbNullValue;
                    return;
                }
            }
            // In the rotated layout each row is an indicator and values begin at absolute column
            // 6, so the format slot is RowHandle + 1. In the other layout each column is an
            // indicator, so the slot is the column's absolute index.
            if (_isRotated)
            {
                var cellInfo = e.Cell as GridCellInfo;
                if (cellInfo != null && cellInfo.Column.AbsoluteIndex >= 6)
                {
                    if (NumDataFormats == null)
                    {
                        // Example: with 3 indicators the array has length 4, and slots 1 to 3 are
                        // filled in the loop below.
                        NumDataFormats = new PopupWindow.FormatEntity[macroIndicatorValueList.Count + 1];
                        for (int i = 1; i <= macroIndicatorValueList.Count; i++)
                        {
                            // The indicator's own ResverNo is rewritten in place, so "2" becomes
                            // "N2" and "4" becomes "N4". Later readers of MacroIndicatorValueList
                            // see the prefixed value.
                            if (MacroIndicatorValueList[i - 1].Indicator.ResverNo == "2" || MacroIndicatorValueList[i - 1].Indicator.ResverNo == "4")
                            {//若结果表指标对应的数值格式是###.00或者###.0000，设置为N前缀
                                MacroIndicatorValueList[i - 1].Indicator.ResverNo = string.Format("N{0}", MacroIndicatorValueList[i - 1].Indicator.ResverNo);
                            }
                            string fmt_val = MacroIndicatorValueList[i - 1].Indicator.ResverNo;
                            PopupWindow.FormatEntity fmt = new PopupWindow.FormatEntity(fmt_val);
                            NumDataFormats[i] = fmt;
                        }
                    }
                    else if (NumDataFormats.Length <= cellInfo.RowHandle + 1 || NumDataFormats[cellInfo.RowHandle + 1] == null || string.IsNullOrEmpty(NumDataFormats[cellInfo.RowHandle + 1].Format))
                    {
                        if (NumDataFormats.Length <= cellInfo.RowHandle + 1)
                        {
                            var formats = NumDataFormats;
                            Array.Resize(ref formats, cellInfo.RowHandle + 2);
                            NumDataFormats = formats;
                        }
                        string fmt_val = MacroIndicatorValueList[cellInfo.RowHandle].Indicator.ResverNo;
                        PopupWindow.FormatEntity fmt = new PopupWindow.FormatEntity(fmt_val);
                        NumDataFormats[cellInfo.RowHandle + 1] = fmt;
                    }

                    PopupWindow.FormatEntity fe = NumDataFormats[cellInfo.RowHandle + 1];
                    if (fe != null)
                    {
                        e.DisplayText = StyleHelper.ChangeDisplayFormate(e.DisplayText, fe);
                    }
                }
            }
            else
            {
                var cellInfo = e.Cell as GridCellInfo;

                if (cellInfo != null && cellInfo.Column.AbsoluteIndex >= 1)
                {
                    if (NumDataFormats == null)
                    {
                        NumDataFormats = new PopupWindow.FormatEntity[macroIndicatorValueList.Count + 1];

                        for (int i = 1; i <= macroIndicatorValueList.Count; i++)
                        {
                            if (MacroIndicatorValueList[i - 1].Indicator.ResverNo == "2" || MacroIndicatorValueList[i - 1].Indicator.ResverNo == "4")
                            {//若结果表指标对应的数值格式是###.00或者###.0000，设置为N前缀
                                MacroIndicatorValueList[i - 1].Indicator.ResverNo = string.Format("N{0}", MacroIndicatorValueList[i - 1].Indicator.ResverNo);
                            }
                            string fmt_val = MacroIndicatorValueList[i - 1].Indicator.ResverNo;
                            PopupWindow.FormatEntity fmt = new PopupWindow.FormatEntity(fmt_val);
                            NumDataFormats[i] = fmt;
                        }
                    }
                    else if (NumDataFormats.Length <= cellInfo.Column.AbsoluteIndex || NumDataFormats[cellInfo.Column.AbsoluteIndex] == null || string.IsNullOrEmpty(NumDataFormats[cellInfo.Column.AbsoluteIndex].Format))
                    {
                        if (NumDataFormats.Length <= cellInfo.Column.AbsoluteIndex)
                        {
                            var formats = NumDataFormats;
                            Array.Resize(ref formats, cellInfo.Column.AbsoluteIndex + 1);
                            NumDataFormats = formats;
                        }
                        if (cellInfo.Column.AbsoluteIndex >= 1)
                        {
                            string fmt_val = MacroIndicatorValueList[cellInfo.Column.AbsoluteIndex - 1].Indicator.ResverNo;
                            PopupWindow.FormatEntity fmt = new PopupWindow.FormatEntity(fmt_val);
                            NumDataFormats[cellInfo.Column.AbsoluteIndex] = fmt;
                        }
                    }

                    PopupWindow.FormatEntity fe = NumDataFormats[cellInfo.Column.AbsoluteIndex];


                    if (fe != null)
                    {
                        e.DisplayText = StyleHelper.ChangeDisplayFormate(e.DisplayText, fe);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the selected cells into header cells (absolute index below 6 when rotated, below
        /// 1 otherwise) and value cells. It sets IsMultySelected when more than one value cell is
        /// selected. It then enables toolbar and context-menu items. The column items are disabled
        /// whenever a header cell is in the selection.
        /// </summary>
        private void gvIndicatorsValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //禁用切换列导致的选中多列禁用菜单栏相应操作按钮逻辑
            GridCell[] selectedCells = gvIndicatorsValues.GetSelectedCells();
            List<GridCell> selectedValueCells = new List<GridCell>();
            bool IsSelectedOnFirstColumn = false;
            foreach (var cell in selectedCells)
            {
                if (this._isRotated)
                {
                    if (cell.Column.AbsoluteIndex < 6)
                    {
                        IsSelectedOnFirstColumn = true;
                    }
                    else
                    {
                        selectedValueCells.Add(cell);
                    }
                }
                else
                {
                    if (cell.Column.AbsoluteIndex < 1)
                    {
                        IsSelectedOnFirstColumn = true;
                    }
                    else
                    {
                        selectedValueCells.Add(cell);
                    }
                }
            }
            IsMultySelected = (selectedValueCells.Count > 1);
            ((DevExpress.XtraBars.BarItem)btnDataEditCell).Enabled = ToolStripMenuItemEditCell.Enabled = false;
            ((DevExpress.XtraBars.BarItem)btnDataDeleteCell).Enabled = ToolStripMenuItemDeleteCell.Enabled = false;
            ((DevExpress.XtraBars.BarItem)btnDataRevert).Enabled = ToolStripMenuItemDataRestore.Enabled = false;
            ToolStripMenuItemColumnWidth.Enabled = !IsSelectedOnFirstColumn;
            ToolStripMenuItemDeleteColumn.Enabled = !IsSelectedOnFirstColumn;

            // In the rotated layout, data format stays enabled even when a header cell is
            // selected.
            ToolStripMenuItemDataFormat.Enabled = ((DevExpress.XtraBars.BarItem)btnDataFomat).Enabled = !IsSelectedOnFirstColumn || _isRotated;

            //若仅仅选中了一个单元格，则进行激活相应的按钮：编辑单元格、删除单元格（不针对表头列，日期数据列）
            if (selectedCells.Length == 1)
            {
                ((DevExpress.XtraBars.BarItem)btnDataEditCell).Enabled = ToolStripMenuItemEditCell.Enabled = !IsSelectedOnFirstColumn;
                ((DevExpress.XtraBars.BarItem)btnDataDeleteCell).Enabled = ToolStripMenuItemDeleteCell.Enabled = !IsSelectedOnFirstColumn;

                //设置恢复修改按钮可用性  begin
                GridCell cell = selectedCells[0];

                // The key puts the value position first (0-based) and the indicator position
                // second (1-based, the numbering NumDataFormats uses), so the same cell gets the
                // same key in either layout. Example: rotated column 8, row 2 gives "2,3";
                // unrotated row 2, column 3 also gives "2,3". Revert is enabled only when this key
                // has a stored original value.
                string key = _isRotated ? string.Format("{0},{1}", cell.Column.AbsoluteIndex - 6, cell.RowHandle + 1) : string.Format("{0},{1}", cell.RowHandle, cell.Column.AbsoluteIndex);
                List<string> index = new List<string>();
                if (_originalCellValue != null && _originalCellValue.Keys.Count > 0)
                {
                    index.AddRange(_originalCellValue.Keys);
                }
                if (index.Contains(key))
                {
                    ((DevExpress.XtraBars.BarItem)btnDataRevert).Enabled = ToolStripMenuItemDataRestore.Enabled = true;
                }
                //设置恢复修改按钮可用性  end
            }
        }

        /// <summary>
        /// 表格部件点击行为
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvIndicatorsValues_MouseDown(object sender, MouseEventArgs e)
        {
            if (Control.ModifierKeys != Keys.Control
                    && Control.ModifierKeys != Keys.Shift
                    && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                gvIndicatorsValues.ClearSelection();
                selectColIndexs.Clear();
                firstSelectColumn = null;
            }
        }

        private void gvIndicatorsValues_MouseUp(object sender, MouseEventArgs e)
        {
            // Nothing happens when the grid has no focused column.
            if (gvIndicatorsValues.FocusedColumn != null)
            {
                isGridHeadClick = true;
                int column = gvIndicatorsValues.FocusedColumn.AbsoluteIndex;
                // A click counts as a header click when Y is at most these pixel limits, the
                // column is a value column, the left button was used and X is greater than 60.
                int iY = _isRotated ? 20 : 95;//不旋转95，旋转20
                int iColumn = _isRotated ? 6 : 1;//不旋转1，旋转6
                GridCell[] cells = gvIndicatorsValues.GetSelectedCells();
                if (e != null && e.Y <= iY && column >= iColumn && e.Button == System.Windows.Forms.MouseButtons.Left && e.X > 60)
                {
                    //shift选择模式
                    if (Control.ModifierKeys == Keys.Shift)//Shift
                    {
                        if (firstSelectColumn == null)
                        {
                            this.gvIndicatorsValues.ClearSelection();
                            gvIndicatorsValues.SelectCells(0, gvIndicatorsValues.FocusedColumn, this.gvIndicatorsValues.RowCount - 1, gvIndicatorsValues.FocusedColumn);
                            firstSelectColumn = gvIndicatorsValues.FocusedColumn;
                            if (!selectColIndexs.Contains(gvIndicatorsValues.FocusedColumn.AbsoluteIndex))
                            {
                                selectColIndexs.Add(gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
                            }
                        }
                        else
                        {
                            this.gvIndicatorsValues.ClearSelection();
                            gvIndicatorsValues.SelectCells(0, firstSelectColumn, this.gvIndicatorsValues.RowCount - 1, gvIndicatorsValues.FocusedColumn);
                            int begin = Math.Min(firstSelectColumn.AbsoluteIndex, gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
                            int end = Math.Max(firstSelectColumn.AbsoluteIndex, gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
                            for (int i = begin; i <= end; i++)
                            {
                                if (!selectColIndexs.Contains(i))
                                {
                                    selectColIndexs.Add(i);
                                }
                            }
                        }
                    }
                    //ctrl选择模式
                    else if (Control.ModifierKeys == Keys.Control)
                    {
                        this.gvIndicatorsValues.ClearSelection();
                        if (selectColIndexs.Contains(gvIndicatorsValues.FocusedColumn.AbsoluteIndex))
                        {
                            selectColIndexs.Remove(gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
                        }
                        else
                        {
                            selectColIndexs.Add(gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
                        }

                        foreach (int index in selectColIndexs)
                        {
                            gvIndicatorsValues.SelectCells(0, gvIndicatorsValues.Columns[index], this.gvIndicatorsValues.RowCount - 1, gvIndicatorsValues.Columns[index]);
                        }
                    }
                    //普通模式
                    else
                    {
                        this.gvIndicatorsValues.ClearSelection();
                        selectColIndexs.Clear();
                        selectColIndexs.Add(gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
                        firstSelectColumn = gvIndicatorsValues.FocusedColumn;
                        gvIndicatorsValues.SelectCells(0, gvIndicatorsValues.FocusedColumn, this.gvIndicatorsValues.RowCount - 1, gvIndicatorsValues.FocusedColumn);
                    }
                    // Returning here stops the cell-selection code below from clearing
                    // selectColIndexs and isGridHeadClick.
                    return;
                }
                //判断是不是右键点击确认是否需要设置成已选状态
                bool isSelected = false;
                // Any click that is not a header click ends the column-range anchor.
                firstSelectColumn = null;
                foreach (GridCell cell in cells)
                {
                    if (gvIndicatorsValues.FocusedRowHandle == cell.RowHandle && gvIndicatorsValues.FocusedColumn.AbsoluteIndex == cell.Column.AbsoluteIndex)
                    {
                        isSelected = true;
                        break;
                    }
                }
                if (!isSelected && e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    this.gvIndicatorsValues.ClearSelection();
                    gvIndicatorsValues.SelectCells(gvIndicatorsValues.FocusedRowHandle, gvIndicatorsValues.FocusedColumn, gvIndicatorsValues.FocusedRowHandle, gvIndicatorsValues.FocusedColumn);
                }

                isGridHeadClick = false;
                selectColIndexs.Clear();

                // With Shift held and a stored anchor cell, the rectangle from the anchor (row,
                // absolute column) to the focused cell is selected. Otherwise the focused cell
                // becomes the new anchor for the next Shift click.
                if (Control.ModifierKeys == Keys.Shift && firstSelectCellLocation != null)
                {
                    if (gvIndicatorsValues.FocusedColumn.AbsoluteIndex >= 0 && e.X > 60 && Control.ModifierKeys == Keys.Shift)
                    {
                        gvIndicatorsValues.ClearSelection();
                        gvIndicatorsValues.SelectCells(firstSelectCellLocation[0], gvIndicatorsValues.Columns[firstSelectCellLocation[1]], gvIndicatorsValues.FocusedRowHandle, gvIndicatorsValues.FocusedColumn);
                    }
                }
                else
                {
                    firstSelectCellLocation = new int[] { gvIndicatorsValues.FocusedRowHandle, gvIndicatorsValues.FocusedColumn.AbsoluteIndex };
                }
            }
        }

        private void gvIndicators_DoubleClick(object sender, EventArgs e)
        {
            ExtratValueData();
        }

        #endregion
        /// <summary>
        /// 通过外部调用实例模块使用此构造函数
        /// </summary>
        /// <param name="key"></param>
        public MacroIndustryView(string key)
            : this()
        {
            if (Parameters == null) Parameters = new System.Collections.Hashtable(3);

            Parameters["modType"] = key;
            LoadInAction();
        }

        /// <summary>
        /// Reads the tree type and jump action from Parameters. If the zone map has a container for
        /// that tree type, its custom trees are refreshed; otherwise nothing else happens.
        /// </summary>
        private void LoadInAction()
        {
            _currTreeType = GetInitTreeType();
            _jumpAction = GetJumpAction();

            IndicatorsContainer container;
            if (_dicTreeZoneMap != null && _dicTreeZoneMap.TryGetValue(_currTreeType, out container))
            {
                container.RefreshCustomTrees();
            }

        }

        /// <summary>
        /// 获取导致指标树的初始化内容
        /// </summary>
        /// <returns></returns>
        private MacroDataType GetInitTreeType()
        {
            if (Parameters != null && Parameters["modType"] != null)
            {
                string typeStr = Parameters["modType"].ToString();
                _currTreeType = (MacroDataType)Enum.Parse(typeof(MacroDataType), typeStr, true);
            }
            return _currTreeType;
        }
        /// <summary>
        /// Same pattern as GetInitTreeType, applied to Parameters["action"] and _jumpAction; an
        /// unknown name makes Enum.Parse throw.
        /// </summary>
        private JumpAction GetJumpAction()
        {
            if (Parameters != null && Parameters["action"] != null)
            {
                string typeStr = Parameters["action"].ToString();
                _jumpAction = (JumpAction)Enum.Parse(typeof(JumpAction), typeStr, true);
            }
            return _jumpAction;
        }

        /// <summary>
        /// Only writes Parameters["modType"]. _currTreeType does not change until GetInitTreeType
        /// runs. Parameters must already exist.
        /// </summary>
        public string SetModType(MacroDataType macroType)
        {
            string typeStr = macroType.ToString();
            Parameters["modType"] = typeStr;
            return typeStr;
        }


        /// <summary>
        /// 获取当前部件已选的指标列表
        /// </summary>
        /// <returns></returns>
        public List<MacroIndicator> GetCurrSelectedIndicators()
        {
            int[] rowHandles = gvIndicators.GetSelectedRows();//选中行数
            int count = rowHandles.Length;
            if (count == 0)
            {
                return null;
            }

            //选取指标
            var objList = new List<MacroIndicator>(count);
            foreach (int rowHandle in rowHandles)
            {
                var indicator = gvIndicators.GetRow(rowHandle) as MacroIndicator;
                if (indicator != null && !string.IsNullOrEmpty(indicator.OldMacroID))
                {
                    objList.Add(indicator);
                }
            }
            return objList;
        }

        /// <summary>
        /// Sets _hasExtracted before appending, so AppendDataToIndicatorGrid selects only the newly
        /// added rows instead of all rows.
        /// </summary>
        private void BindOtherIndicatorsGrid(IEnumerable<MacroIndicator> data)
        {
            _hasExtracted = true;
            AppendDataToIndicatorGrid(data);
        }

        private void AppendDataToIndicatorGrid(IEnumerable<MacroIndicator> addedData)
        {
            // Reuses the grid's current source list when one is bound; otherwise it starts a new
            // empty list.
            _indicatorGridDataSource = gcIndicators.DataSource == null ? new List<MacroIndicator>() : gcIndicators.DataSource as List<MacroIndicator>;
            int oldRowCount = gvIndicators.RowCount;//更新之前指标数量，以便更新后选中最后一行
            // When a sort is active, the list is rebuilt in the displayed order and the sort is
            // cleared. Appended rows then sit at the end, and row handles line up with list
            // positions.
            if (gvIndicators.SortedColumns.Count > 0)//新增指标后使排序列回复默认排序
            {
                _indicatorGridDataSource = GvindicatorsSortHandle();
                gvIndicators.ClearSorting();
            }

            _indicatorGridDataSource.AddRange(addedData);
            BindData2Grid(gcIndicators, gvIndicators, _indicatorGridDataSource);

            // Example: 3 rows before and 2 added selects handles 3 and 4 and focuses 3. If nothing
            // is added, 3 > 2 and the selection is left as it was.
            if (!_hasExtracted)
            {
                //如果是刷新指标数据 则全选所有指标
                gvIndicators.ClearSelection();
                gvIndicators.SelectAll();
            }
            else
            {
                //刷新指标只选中新增的指标
                int startRowHandle = oldRowCount;
                int endRowHandle = gvIndicators.RowCount - 1;
                if (oldRowCount <= endRowHandle)
                {
                    gvIndicators.ClearSelection();
                    gvIndicators.SelectRows(startRowHandle, endRowHandle);
                    gvIndicators.FocusedRowHandle = startRowHandle;
                }
            }
        }

        #region 数据处理
        /// <summary>
        /// For each displayed position i, scans the source indexes j for the one whose row handle
        /// is i, so the result follows the on-screen sort. Example: if the view shows source items
        /// 2, 0, 1, then GetRowHandle(2) is 0 and item 2 comes first. The scan is quadratic in the
        /// row count.
        /// </summary>
        private List<MacroIndicator> GvindicatorsSortHandle()
        {
            List<MacroIndicator> sortMacroIndicators = new List<MacroIndicator>();
            for (int i = 0; i < gvIndicators.RowCount; i++)
            {
                for (int j = 0; j < gvIndicators.RowCount; j++)
                {
                    if (gvIndicators.GetRowHandle(j) == i)
                    {
                        sortMacroIndicators.Add(_indicatorGridDataSource[j]);
                        break;
                    }
                }
            }
            return sortMacroIndicators;
        }
        #endregion




        #region 数值列表


        private volatile bool isSmall = true;

        /// <summary>
        /// 设置数据列表的第一列
        /// </summary>
        private void SetValueGridFirstCol()
        {
            _dateCol = new GridColumn();
            _dateCol.FieldName = DATECOL_FIELDNAME;
            _dateCol.VisibleIndex = 0;
            _dateCol.Width = 120;
            _dateCol.Visible = true;
            _dateCol.OptionsColumn.AllowEdit = false;
            _dateCol.OptionsFilter.AllowFilter = false;
            _dateCol.OptionsColumn.AllowGroup = DefaultBoolean.False;
            _dateCol.OptionsColumn.AllowIncrementalSearch = false;
            _dateCol.OptionsColumn.AllowMerge = DefaultBoolean.False;
            _dateCol.OptionsColumn.AllowMove = false;//日期那一列不能移动
            _dateCol.OptionsColumn.AllowSort = DefaultBoolean.True;
            _dateCol.OptionsColumn.FixedWidth = true;
            _dateCol.DisplayFormat.FormatType = FormatType.DateTime;

            _dateCol.Fixed = FixedStyle.Left;
            // A six-line caption, one header label per line, separated by CRLF.
            _dateCol.Caption = "指标名称\r\n频率\r\n单位\r\n指标ID\r\n时间区间\r\n更新时间";
            _dateCol.SortOrder = ColumnSortOrder.Descending;
        }

        private void SetDateCol()
        {
        }

        #endregion

    }
}
