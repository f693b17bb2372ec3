/*
 * Builds a DevExpress grid at runtime inside this user control from a column description and binds
 * a DataTable to it. The description can be a string or dictionaries, and the result is a flat
 * GridView or a BandedGridView. The string overload of CreateGridControl splits the text into
 * field/caption dictionaries and passes them to one of the two dictionary overloads. Each overload
 * makes a new GridControl and view, applies SetGridViewDisplayDefault, attaches the event relays
 * and builds columns (and bands) from the public configuration fields. Those fields are read only
 * while building, so callers must set them before calling CreateGridControl. The other methods
 * read or refresh the built grid and return -1 or null while no grid exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanraVel;
using DevExpress.XtraEditors;
using System.Collections;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.ComponentModel;

namespace RenmeDor
{
    /// <summary>
    /// 表格UserControl
    /// </summary>
    public class UCGridTableView : XtraUserControl
    {
        #region Member

        /// <summary>
        /// Separates columns within a column string, and within one band segment of a banded
        /// string.
        /// </summary>
        private const char c_StringSplitArray = ',';
        /// <summary>
        /// Separates a field name from its caption, as in "Code|Caption".
        /// </summary>
        private const char c_StringSplitContent = '|';
        /// <summary>
        /// Separates band segments in a banded column string; each segment lists its columns and
        /// ends with its band caption.
        /// </summary>
        private const char c_StringSplitDoubleArray = '^';
        /// <summary>
        /// Copied into OptionsBehavior.Editable by SetGridViewDisplayDefault, so it must be set
        /// before CreateGridControl to take effect.
        /// </summary>
        public bool GridViewIsEdit = false;
        /// <summary>
        /// Both fields are replaced by new instances on every CreateGridControl call and stay null
        /// until the first call, which is why the accessors below check for null.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_GridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_GridView;

        /// <summary>
        /// Assigned only when the string overload builds a banded grid; the row indicator drawing
        /// reads it.
        /// </summary>
        private GridShowStyle m_GridShowStyle;

        /// <summary>
        /// When true the row indicator column is shown and gridView_CustomDrawRowIndicator fills
        /// its header and row texts.
        /// </summary>
        public bool GridShowIndicator = false;
        public string GridShowIndicatorCaption = "序号";
        /// <summary>
        /// Optional per-row indicator texts indexed by row handle; when set, rows past its end get
        /// a blank indicator instead of a number.
        /// </summary>
        public IList<string> GridShowIndicatorContent;
        public int GridShowIndicatorWidth = 50;
        /// <summary>
        /// Maps a column position (its order in the column dictionary) to the in-place editor for
        /// that column.
        /// </summary>
        public Dictionary<int, RepositoryItem> GridColumnRepositoryItemList;
        public bool GridColumnAutoWidth = true;
        /// <summary>
        /// Column positions whose cells may be edited; every other column is built with AllowEdit
        /// false.
        /// </summary>
        public List<int> GridColumnAllowEditList;
        /// <summary>
        /// Each entry targets a column by position; an index outside the column count throws when
        /// the banded grid is built.
        /// </summary>
        public List<GridDisplayFormat> GridColumnDisplayFormatList;
        /// <summary>
        /// Matched by substring against each column caption; matching columns are right-aligned and
        /// formatted as numbers.
        /// </summary>
        public string NeedSetHAlignmentString = string.Empty;
        public int GridRowHeight = 25;
        /// <summary>
        /// Only values above zero are applied; the default -1 leaves DevExpress widths alone.
        /// </summary>
        public int GridColumnWidth = -1;
        /// <summary>
        /// 选中的表格行是否允许多选
        /// </summary>
        public bool GridMultiSelect = false;
        /// <summary>
        /// 表头允许排序
        /// </summary>
        public bool GridAllowSort = false;
        /// <summary>
        /// 使用通用处理方式，重写CustomDrawRowIndicator事件，而不是在CustomDrawRowIndicator事件中添加新函数
        /// </summary>
        public bool IsOverrideCustomDrawRowIndicator = false;

        /// <summary>
        /// 默认模式
        /// </summary>
        private void SetGridViewDisplayDefault(GridView gridView)
        {
            // Reads the public fields at this moment, so changing them after the grid is built has
            // no effect until the next CreateGridControl.
            this.m_GridView.OptionsBehavior.Editable = GridViewIsEdit; // 定义是否可改变
            m_GridView.OptionsCustomization.AllowColumnMoving = false;
            m_GridView.OptionsCustomization.AllowColumnResizing = false;
            m_GridView.OptionsCustomization.AllowFilter = false;
            m_GridView.OptionsCustomization.AllowGroup = false;
            m_GridView.OptionsCustomization.AllowSort = this.GridAllowSort;
            m_GridView.OptionsDetail.ShowDetailTabs = false;
            m_GridView.OptionsFilter.AllowColumnMRUFilterList = false;
            m_GridView.OptionsFilter.AllowFilterEditor = false;
            m_GridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            m_GridView.OptionsFilter.AllowMRUFilterList = false;
            m_GridView.OptionsSelection.EnableAppearanceFocusedCell = true;
            m_GridView.OptionsView.ShowGroupPanel = false;
            m_GridView.OptionsMenu.EnableColumnMenu = false;
            m_GridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            m_GridView.OptionsView.ShowIndicator = GridShowIndicator;
            m_GridView.IndicatorWidth = GridShowIndicatorWidth;
            // 是否允许自动调整列的宽度
            m_GridView.OptionsView.ColumnAutoWidth = GridColumnAutoWidth;
            // This later assignment wins over the false set above, so column resizing is allowed
            // exactly when auto width is on.
            m_GridView.OptionsCustomization.AllowColumnResizing = GridColumnAutoWidth;
            this.m_GridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.m_GridView.RowHeight = GridRowHeight;
            this.m_GridView.OptionsSelection.MultiSelect = GridMultiSelect;
            this.m_GridView.OptionsView.EnableAppearanceEvenRow = true;
            this.m_GridView.OptionsView.EnableAppearanceOddRow = true;


            // Focused, selected and unfocused-selection rows all take their colours from
            // CyriTo.EMColor, so a selected row keeps a fixed look when the grid loses focus.
            this.m_GridView.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            this.m_GridView.Appearance.FocusedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            this.m_GridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_GridView.Appearance.FocusedRow.Options.UseForeColor = true;

            this.m_GridView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_GridView.Appearance.SelectedRow.Options.UseForeColor = true;
            this.m_GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_GridView.Appearance.SelectedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            this.m_GridView.Appearance.SelectedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            this.m_GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;

            this.m_GridView.Appearance.HideSelectionRow.BackColor = CyriTo.EMColor.TableHideSelectionRowBackColor;
            this.m_GridView.Appearance.HideSelectionRow.ForeColor = CyriTo.EMColor.TableHideSelectionRowForeColor;
            this.m_GridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_GridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }

        #endregion
        #region Event

        /// <summary>
        /// Each delegate matches a DevExpress view event and is re-raised unchanged by the private
        /// handlers below.
        /// </summary>
        public delegate void GridCustomColumnDisplayTextHandler(object sender, CustomColumnDisplayTextEventArgs e);
        public delegate void GridPopupMenuShowingHandler(object sender, PopupMenuShowingEventArgs e);
        public delegate void GridFocusedRowChangedHandler(object sender, FocusedRowChangedEventArgs e);

        /// <summary>
        /// Raised after the built-in float/double formatting has run, so a subscriber can still
        /// overwrite e.DisplayText.
        /// </summary>
        public event GridCustomColumnDisplayTextHandler GridCustomColumnDisplayText;
        public event GridPopupMenuShowingHandler GridPopupMenuShowing;
        public event GridFocusedRowChangedHandler GridFocusedRowChanged;

        /// <summary>
        /// The setter only stores the instance: it does not attach event handlers or add the
        /// control to this user control.
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControl
        {
            set { m_GridControl = value; }
            get { return m_GridControl; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView GridView
        {
            set { m_GridView = value; }
            get { return m_GridView; }
        }

        /// <summary>
        /// Returns the DevExpress row handle of the focused row, or -1 when no grid has been built
        /// yet.
        /// </summary>
        public int GridFocusedRowIndex
        {
            get
            {
                if (m_GridView != null)
                {
                    return m_GridView.FocusedRowHandle;
                }
                return -1;
            }
        }

        public int GridFocusedColumnIndex
        {
            get
            {
                // Reading FocusedColumn.ColumnHandle here means a view whose FocusedColumn is null
                // would throw instead of returning -1.
                if (m_GridView != null)
                {
                    return m_GridView.FocusedColumn.ColumnHandle;
                }
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// Returns the same instance as the GridView property getter.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView GridGetGridView
        {
            get
            {
                return m_GridView;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UCGridTableView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Called once per newly created view; each CreateGridControl makes a fresh view, so
        /// handlers are never attached twice to the same view.
        /// </summary>
        private void LoadGridViewEventHandler(GridView gridView)
        {
            if (gridView != null)
            {
                gridView.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(gridView_CustomDrawRowIndicator);
                gridView.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(gridView_CustomColumnDisplayText);
                gridView.PopupMenuShowing += new PopupMenuShowingEventHandler(gridView_PopupMenuShowing);
                gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
            }
        }

        /// <summary>
        /// 生成带有Band的GridControl
        /// </summary>
        /// <param name="columnList"></param>
        /// <param name="bandList"></param>
        /// <param name="dtSource"></param>
        public void CreateGridControl(
            Dictionary<string, string> columnList,
            Dictionary<string, string> bandList,
            DataTable dtSource)
        {
            // Both dictionaries map field name to text: columnList gives the column caption,
            // bandList gives the caption of the band the field belongs to.
            if (columnList == null || bandList == null)
            {
                return;
            }
            m_GridControl = new DevExpress.XtraGrid.GridControl();
            // The field type is GridView, so banded-only members are reached below through casts
            // to BandedGridView.
            m_GridView = new BandedGridView();
            try
            {
                // BeginUpdate with EndUpdate in the finally block keeps the view from repainting
                // while it is configured, and still releases the lock if configuration throws.
                m_GridView.BeginUpdate();
                // 单元格可编辑(默认不可编辑)
                if (GridColumnAllowEditList != null && GridColumnAllowEditList.Count > 0)
                {
                    #region 为表格配置
                    this.m_GridView.OptionsBehavior.Editable = true; // 定义是否可改变
                    #endregion 为表格配置
                }
                SetGridViewDisplayDefault(m_GridView);
                LoadGridViewEventHandler(m_GridView);



                // create  column
                BandedGridColumn[] gridColumn = new BandedGridColumn[columnList.Count];
                BandedGridColumn thisBandedGridColumn;
                int i = 0;
                // Columns are stored in the array in dictionary enumeration order; that position
                // is the index used by the format, edit and repository lists below.
                foreach (KeyValuePair<string, string> key in columnList)
                {
                    string fieldName = key.Key;
                    string headLog = key.Value;
                    thisBandedGridColumn = new BandedGridColumn();
                    thisBandedGridColumn.Caption = headLog;
                    thisBandedGridColumn.FieldName = fieldName;
                    thisBandedGridColumn.Name = fieldName;
                    thisBandedGridColumn.Visible = true;
                    thisBandedGridColumn.OptionsColumn.FixedWidth = false;
                    thisBandedGridColumn.AppearanceHeader.Options.UseTextOptions = true;
                    thisBandedGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    // 默认为不可编辑
                    thisBandedGridColumn.OptionsColumn.AllowEdit = false;
                    gridColumn[i] = thisBandedGridColumn;
                    i = i + 1;
                }

                int newWidth;
                if (GridColumnWidth > 0)
                {
                    foreach (BandedGridColumn dataAssign in gridColumn)
                    {
                        // The width is the larger of the configured width and 12 pixels per
                        // caption character: with GridColumnWidth 60, a 4-character caption gets
                        // 60 and a 6-character caption gets 72.
                        newWidth = dataAssign.Caption.Length * 12;
                        dataAssign.Width = GridColumnWidth >= newWidth ? GridColumnWidth : newWidth;
                    }
                }
                if (GridColumnDisplayFormatList != null && GridColumnDisplayFormatList.Count > 0)
                {
                    foreach (GridDisplayFormat gridFormat in GridColumnDisplayFormatList)
                    {
                        // An index outside the column array throws IndexOutOfRangeException, and
                        // the whole build stops.
                        gridColumn[gridFormat.ColumnIndex].DisplayFormat.FormatType = gridFormat.FormatType;
                        gridColumn[gridFormat.ColumnIndex].DisplayFormat.FormatString = gridFormat.FormatString;
                    }
                }

                // Runs after the loop that set AllowEdit false on every column, so only the listed
                // positions become editable.
                if (GridColumnAllowEditList != null && GridColumnAllowEditList.Count > 0)
                {
                    foreach (int editIndex in GridColumnAllowEditList)
                    {
                        gridColumn[editIndex].OptionsColumn.AllowEdit = true;
                    }
                }

                #region 为表格列配置
                RepositoryItem getRepositoryItem;
                int getRepositoryIndex;
                if (GridColumnRepositoryItemList != null && GridColumnRepositoryItemList.Count > 0)
                {
                    // Walks positions 0..Count-1 and looks each one up, so repository keys outside
                    // that range are ignored rather than failing.
                    for (getRepositoryIndex = 0; getRepositoryIndex < columnList.Count; getRepositoryIndex++)
                    {
                        if (GridColumnRepositoryItemList.TryGetValue(getRepositoryIndex, out getRepositoryItem))
                        {
                            gridColumn[getRepositoryIndex].ColumnEdit = getRepositoryItem;
                        }
                    }
                }
                #endregion 为表格列配置

                // create band
                List<GridBand> gridBands = new List<GridBand>();
                i = 0;
                GridBand thisGridBand;
                bool isBandEx;
                int nowBandListCount;
                // One band is made per distinct band caption; the caption check below skips fields
                // whose band already exists, so fields sharing a caption end up in a single band.
                foreach (string key in bandList.Keys)
                {
                    isBandEx = false;
                    for (nowBandListCount = 0; nowBandListCount < gridBands.Count; nowBandListCount++)
                    {
                        if (gridBands[nowBandListCount].Caption == bandList[key])
                        {
                            isBandEx = true;
                            break;
                        }
                    }
                    if (!isBandEx)
                    {
                        thisGridBand = new GridBand();
                        // The name joins the first field key seen for the band with the running
                        // band count, keeping names distinct.
                        thisGridBand.Name = "band" + key + i.ToString();
                        thisGridBand.Caption = bandList[key];
                        thisGridBand.Visible = true;
                        thisGridBand.OptionsBand.AllowMove = false;

                        thisGridBand.AppearanceHeader.Options.UseTextOptions = true;
                        thisGridBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                        // Looks up every column in bandList, so each column name must be a key of
                        // bandList or the indexer throws KeyNotFoundException.
                        foreach (BandedGridColumn key2 in gridColumn)
                        {
                            if (bandList[key2.Name] == bandList[key])
                            {
                                thisGridBand.Columns.Add(key2);
                            }
                        }
                        gridBands.Add(thisGridBand);
                        i = i + 1;
                    }
                }
                // Columns are added to the view only after band membership is set, and before the
                // bands themselves are added.
                m_GridView.Columns.AddRange(gridColumn);
                // 列数据字符串变成'0.0000'
                if (!string.IsNullOrEmpty(NeedSetHAlignmentString))
                {
                    #region 为表格列配置
                    foreach (BandedGridColumn getColumn in m_GridView.Columns)
                    {
                        // String.Contains does substring matching, so a caption that is part of a
                        // longer name in the list also matches, and an empty caption always
                        // matches.
                        if (NeedSetHAlignmentString.Contains(getColumn.Caption))
                        {
                            getColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            getColumn.DisplayFormat.FormatType = FormatType.Numeric;
                            // Captions containing "(手)" or equal to "成交笔数" are shown as whole
                            // numbers (N0); all other matches get four decimals (N4), e.g. 1234.5
                            // becomes "1,234.5000" under a culture that groups with commas.
                            if (getColumn.Caption.Contains("(手)") || getColumn.Caption == "成交笔数")
                            {
                                getColumn.DisplayFormat.FormatString = "N0";
                            }
                            else
                            {
                                getColumn.DisplayFormat.FormatString = "N4";
                            }
                        }
                    }
                    #endregion 为表格列配置
                }
                (m_GridView as BandedGridView).Bands.AddRange(gridBands.ToArray());
                #region 为表格头部配置

                // Band captions act as markers: a "@@" prefix is removed and the band pinned to
                // the left, and a caption starting with "empty" is shown blank. Because bands are
                // merged by caption, "empty1" and "empty2" give two separate blank bands.
                for (int n = 0; n < (m_GridView as BandedGridView).Bands.Count; n++)
                {
                    if ((m_GridView as BandedGridView).Bands[n].Caption.StartsWith("@@"))
                    {
                        (m_GridView as BandedGridView).Bands[n].Caption = (m_GridView as BandedGridView).Bands[n].Caption.Replace("@@", string.Empty);
                        (m_GridView as BandedGridView).Bands[n].Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
                    }
                    if ((m_GridView as BandedGridView).Bands[n].Caption.StartsWith("empty"))
                    {
                        (m_GridView as BandedGridView).Bands[n].Caption = "";
                    }
                }
                #endregion 为表格头部配置
            }
            finally
            {
                m_GridView.EndUpdate();
            }
            // The view becomes the control's MainView only after EndUpdate, and the previous child
            // controls are cleared only once the new grid is fully built.
            m_GridControl.MainView = m_GridView;
            m_GridControl.Dock = DockStyle.Fill;
            base.Controls.Clear();
            base.Controls.Add(m_GridControl);
            try
            {
                // Binding inside BeginDataUpdate/EndDataUpdate makes the view reload its data
                // once, after the new source is set.
                m_GridView.BeginDataUpdate();
                m_GridControl.DataSource = dtSource;
            }
            finally
            {
                m_GridView.EndDataUpdate();
            }
        }

        /// <summary>
        /// 生成GridControl
        /// 列风格为GirdView
        /// </summary>
        /// <param name="columnList"></param>
        /// <param name="dtSource"></param>
        public void CreateGridControl(Dictionary<string, string> columnList,
            DataTable dtSource)
        {
            // A null or empty column list leaves the existing grid and its controls untouched.
            if (columnList == null || columnList.Count < 1)
            {
                return;
            }
            // Unlike the banded overload, the old grid is removed before the new one is built, so
            // an exception during the build leaves the control empty.
            this.Controls.Clear();
            this.m_GridControl = new DevExpress.XtraGrid.GridControl();
            this.m_GridView = new GridView();
            try
            {
                this.m_GridView.BeginInit();
                // 单元格可编辑(默认不可编辑)
                if (GridColumnAllowEditList != null && GridColumnAllowEditList.Count > 0)
                {
                    #region 为表格配置
                    this.m_GridView.OptionsBehavior.Editable = true; // 定义是否可改变
                    #endregion 为表格配置
                }
                SetGridViewDisplayDefault(m_GridView);

                LoadGridViewEventHandler(this.m_GridView);

                // create column
                int i = 0;
                GridColumn thisColumn;
                // Each column is configured completely in one pass, using its running position i
                // as the key into the format, edit and repository settings.
                foreach (KeyValuePair<string, string> key in columnList)
                {
                    thisColumn = new GridColumn();
                    thisColumn.Caption = key.Value;
                    thisColumn.FieldName = key.Key;
                    thisColumn.Name = key.Key;
                    thisColumn.Visible = true;
                    if (GridColumnWidth > 0)
                    {
                        thisColumn.Width = GridColumnWidth;
                    }
                    thisColumn.AppearanceHeader.Options.UseTextOptions = true;
                    thisColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    //新建column的要显示的序号
                    thisColumn.VisibleIndex = i;

                    if (GridColumnDisplayFormatList != null)
                    {
                        // 处理该列数字显示样式
                        GridDisplayFormat thisColumnFormat = null;
                        // The loop does not stop at the first match, so when several entries name
                        // the same column the last one wins.
                        for (int j = 0; j < GridColumnDisplayFormatList.Count; j++)
                        {
                            if (GridColumnDisplayFormatList[j].ColumnIndex == i)
                            {
                                thisColumnFormat = GridColumnDisplayFormatList[j];
                            }
                        }
                        if (thisColumnFormat != null)
                        {
                            thisColumn.DisplayFormat.FormatType = thisColumnFormat.FormatType;
                            thisColumn.DisplayFormat.FormatString = thisColumnFormat.FormatString;
                        }
                    }
                    // 可编辑
                    if (GridColumnAllowEditList != null && GridColumnAllowEditList.Contains(i))
                    {
                        thisColumn.OptionsColumn.AllowEdit = true;
                    }
                    else
                    {
                        thisColumn.OptionsColumn.AllowEdit = false;
                    }
                    #region 为表格列配置
                    if (GridColumnRepositoryItemList != null && GridColumnRepositoryItemList.ContainsKey(i))
                    {
                        thisColumn.ColumnEdit = GridColumnRepositoryItemList[i];
                    }
                    #endregion 为表格列配置
                    m_GridView.Columns.Add(thisColumn);
                    i = i + 1;
                }
                // Runs after every column exists and can overwrite a format set from
                // GridColumnDisplayFormatList for any column whose caption matches.
                if (!string.IsNullOrEmpty(NeedSetHAlignmentString))
                {
                    #region 为表格列配置
                    foreach (GridColumn getColumn in m_GridView.Columns)
                    {
                        if (NeedSetHAlignmentString.Contains(getColumn.Caption))
                        {
                            getColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            getColumn.DisplayFormat.FormatType = FormatType.Numeric;
                            if (getColumn.Caption.Contains("(手)") || getColumn.Caption == "成交笔数")
                            {
                                getColumn.DisplayFormat.FormatString = "N0";
                            }
                            else
                            {
                                getColumn.DisplayFormat.FormatString = "N4";
                            }
                        }
                    }
                    #endregion 为表格列配置
                }
            }
            finally
            {
                this.m_GridView.EndInit();
            }
            try
            {
                // BeginInit/EndInit brackets MainView assignment and adding the grid to the
                // control, so initialisation completes in one step.
                this.m_GridControl.BeginInit();
                this.m_GridControl.Dock = DockStyle.Fill;
                this.m_GridControl.Name = "m_GridControl";
                this.m_GridControl.MainView = m_GridView;

                this.Controls.Add(m_GridControl);
            }
            finally
            {
                this.m_GridControl.EndInit();
            }
            // 绑定数据
            try
            {
                this.m_GridView.BeginDataUpdate();
                this.m_GridControl.DataSource = dtSource;
            }
            finally
            {
                this.m_GridView.EndDataUpdate();
            }
        }

        /// <summary>
        /// Builds the grid without data; bind rows later with GridRefreshDataSource.
        /// </summary>
        public void CreateGridControl(GridShowStyle gridType, string columnInfo)
        {
            CreateGridControl(gridType, columnInfo, null);
        }

        /// <summary>
        /// 生成GridControl
        /// </summary>
        /// <param name="gridType">GridControl样式</param>
        /// <param name="columnInfo">GridControl列信息</param>
        /// <param name="dtSource">GridControl数据源</param>
        public void CreateGridControl(GridShowStyle gridType, string columnInfo, DataTable dtSource)
        {
            // A null or empty description returns before any existing grid is touched.
            if (string.IsNullOrEmpty(columnInfo))
            {
                return;
            }
            string[] columnArray;
            Dictionary<string, string> columnList;
            switch (gridType)
            {
                case GridShowStyle.GridView:
                    // Flat format: "Field|Caption,Field|Caption". Every piece must contain '|',
                    // otherwise columnPair[1] throws, and a repeated field name throws from
                    // Dictionary.Add.
                    columnArray = columnInfo.Split(c_StringSplitArray);   //根据','将列信息分开
                    columnList = new Dictionary<string, string>();  //创建字典
                    foreach (string key in columnArray)
                    {
                        string[] columnPair = key.Split(c_StringSplitContent);
                        columnList.Add(columnPair[0], columnPair[1]);                 //添加列表
                    }
                    CreateGridControl(columnList, dtSource);        //创建gridcontrol
                    break;
                case GridShowStyle.BandGridView:
                    string[] bandArray, bandColumns, columnPair2;
                    Dictionary<string, string> columnList2;
                    Dictionary<string, string> bandList;
                    string band;
                    // Banded format: segments split by '^', each one
                    // "Field|Caption,...,BandCaption". For example
                    // "Code|Code,Name|Name,@@Info^Price|Price,Qty|Qty(手),Quote" gives two bands,
                    // "Info" pinned left with Code and Name, and "Quote" with Price and Qty.
                    bandArray = columnInfo.Split(c_StringSplitDoubleArray);
                    columnList2 = new Dictionary<string, string>();
                    bandList = new Dictionary<string, string>();
                    foreach (string key in bandArray)
                    {
                        bandColumns = key.Split(c_StringSplitArray);
                        band = string.Empty;
                        if (bandColumns != null && bandColumns.Length > 0)
                        {
                            // The band caption is the last comma piece of the segment, and only if
                            // it contains no '|'. If the last piece is a field pair, the band
                            // stays empty and that segment's fields are not added to bandList.
                            columnPair2 = bandColumns[bandColumns.Length - 1].Split(c_StringSplitContent);
                            if (columnPair2 != null && columnPair2.Length == 1)
                            {
                                band = columnPair2[0];
                            }
                            else
                            {
                                band = string.Empty;
                            }
                        }

                        // The band caption piece splits into one element and is skipped here;
                        // every field pair is added to the column list and, when the segment has a
                        // band, mapped to that band.
                        foreach (string innerKey in bandColumns)
                        {
                            columnPair2 = innerKey.Split(c_StringSplitContent);
                            if (columnPair2 != null && columnPair2.Length > 1)
                            {
                                columnList2.Add(columnPair2[0], columnPair2[1]);
                                if (!string.IsNullOrEmpty(band))
                                {
                                    bandList.Add(columnPair2[0], band);
                                }
                            }
                        }
                    }
                    // Recorded only on this branch, before building, so the row indicator drawing
                    // knows a banded grid is in use.
                    this.m_GridShowStyle = gridType;
                    CreateGridControl(columnList2, bandList, dtSource);     //生成gridcontrol
                    break;
                // These styles fall through to break, so no grid is built and the current one is
                // left as it is.
                case GridShowStyle.KeyValue:
                case GridShowStyle.TableView:
                    break;
            }
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="dtSource"></param>
        public void GridRefreshDataSource(DataTable dtSource)
        {
            // Does nothing before the first CreateGridControl, because there is no grid to bind
            // yet.
            if (m_GridControl != null)
            {
                RefreshFormDataTable RefreshFromDT = this.RefreshFromDataTable;
                // Control.Invoke runs the rebinding on the thread that owns this control and
                // blocks the caller until it has finished, so this can be called from a worker
                // thread; the control's handle must already exist.
                this.Invoke(RefreshFromDT, new object[] { dtSource });
            }
        }
        #region 委托方法

        /// <summary>
        /// 委托方法
        /// </summary>
        /// <param name="dtSource"></param>
        private void RefreshFromDataTable(DataTable dtSource)
        {
            // Replaces the bound source outright; the previous DataTable is not disposed here.
            this.m_GridControl.DataSource = dtSource;
            this.m_GridControl.Refresh();
        }
        #endregion 委托方法

        #region GridOperate

        /// <summary>
        /// 获取表格列
        /// </summary>
        /// <returns></returns>
        public GridColumnCollection GridGetColumns()
        {
            if (m_GridView != null)
            {
                return m_GridView.Columns;
            }
            return null;
        }

        /// <summary>
        /// 应用过滤条件
        /// </summary>
        public void GridApplyColumnsFilter()
        {
            if (m_GridView != null)
            {
                // Re-applies the column filters and then reloads the view's data so that rows
                // reflect the current filter state.
                m_GridView.ApplyColumnsFilter();
                m_GridView.RefreshData();
            }
        }

        /// <summary>
        /// 获取选中行的Index
        /// </summary>
        /// <returns></returns>
        public int[] GridGetSelectedRows()
        {
            if (m_GridView != null)
            {
                // Row handles are sorted ascending before returning. The result is null when no
                // grid exists, which is not the same as an empty array for no selection.
                int[] rows = m_GridView.GetSelectedRows();
                Array.Sort(rows);
                return rows;
            }
            return null;
        }

        /// <summary>
        /// 获取数据行数
        /// </summary>
        /// <returns></returns>
        public int GridDataRowCount()
        {
            if (m_GridView != null)
            {
                // Returns -1 when no grid exists, so callers can tell that apart from a built grid
                // with 0 rows.
                return m_GridView.DataRowCount;
            }
            return -1;
        }

        /// <summary>
        /// 获取表格指定坐标数据
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        public object GridGetRowCellValue(int rowIndex, int columnIndex)
        {
            if (m_GridView != null)
            {
                // rowIndex is a row handle and columnIndex a position in the view's Columns
                // collection; an out-of-range columnIndex throws from the collection indexer.
                return m_GridView.GetRowCellValue(rowIndex, m_GridView.Columns[columnIndex]);
            }
            return null;
        }

        /// <summary>
        /// 设置当前焦点行
        /// </summary>
        /// <param name="index"></param>
        public void SetFocusedRow(int index)
        {
            // There is no null check, so calling this before CreateGridControl throws
            // NullReferenceException.
            m_GridView.FocusedRowHandle = index;
        }
        #endregion

        /// <summary>
        /// 绘制行索引
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // When true, nothing is set here and the indicator keeps whatever other handlers or
            // the default drawing produce.
            if (IsOverrideCustomDrawRowIndicator)
            {
                return;
            }
            if (GridShowIndicator)
            {
                e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                // The band-level indicator cell is left as drawn; the column-header indicator cell
                // shows GridShowIndicatorCaption.
                if (e.RowHandle < 0 && e.Info.Kind == DevExpress.Utils.Drawing.IndicatorKind.Band)
                {
                    return;
                }
                else if (e.RowHandle < 0 && e.Info.Kind == DevExpress.Utils.Drawing.IndicatorKind.Header)
                {
                    if (m_GridShowStyle == GridShowStyle.BandGridView 
                        && e.Info.Kind == DevExpress.Utils.Drawing.IndicatorKind.Band)
                    {
                        e.Info.DisplayText = string.Empty;
                        return;
                    }
                    else
                    {
                        e.Info.DisplayText = GridShowIndicatorCaption;
                    }
                }
                else
                {
                    // Data rows take their text from GridShowIndicatorContent when it has an entry
                    // for the handle; a list too short for this row yields a blank cell.
                    if (GridShowIndicatorContent != null
                        && GridShowIndicatorContent.Count > e.RowHandle)

                    {
                        e.Info.DisplayText = GridShowIndicatorContent[e.RowHandle];
                        return;
                    }
                    else if (GridShowIndicatorContent != null )
                    {
                        e.Info.DisplayText = string.Empty;
                        return;
                    }
                    else
                    {
                        // Without a content list, rows are numbered from one: handle 0 shows "1",
                        // handle 9 shows "10".
                        e.Info.DisplayText = (e.RowHandle + 1).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 列数据显示格式化样式(事件触发)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // float and double columns are formatted with four decimals, and their
            // MaxValue/MinValue are shown as "--". Values of other types keep the grid's own
            // display text.
            if (e.Value is float)
            {
                float value = (float)e.Value;
                if (value == float.MaxValue || value == float.MinValue)
                {
                    e.DisplayText = "--";
                }
                else
                {
                    e.DisplayText = value.ToString("N4");
                }
            }
            else if (e.Value is double)
            {
                double value = (double)e.Value;
                if (value == double.MaxValue || value == double.MinValue)
                {
                    e.DisplayText = "--";

                }
                else
                {
                    e.DisplayText = value.ToString("N4");
                }

            }
            // The subscriber runs after the built-in formatting and receives the same event args,
            // so it can replace the "--" or N4 text.
            if (GridCustomColumnDisplayText != null)
            {
                GridCustomColumnDisplayText.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Forwards the view event with the original sender and args, so subscribers can change the
        /// menu e describes.
        /// </summary>
        private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (GridPopupMenuShowing != null)
            {
                GridPopupMenuShowing.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Forwards focus changes unchanged; with no subscriber the event is ignored.
        /// </summary>
        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (GridFocusedRowChanged != null)
            {
                GridFocusedRowChanged.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The control treats the currently bound DataTable as its own and disposes it, so
                // a caller must not keep using that table after this control is disposed.
                if (m_GridControl != null && m_GridControl.DataSource != null)
                {
                    DataTable dataSource = m_GridControl.DataSource as DataTable;
                    if (dataSource != null)
                    {
                        dataSource.Dispose();
                    }
                    m_GridControl.DataSource = null;
                }
                if (m_GridControl != null)
                {
                    m_GridControl.Dispose();
                    m_GridControl = null;
                }
                if (m_GridView != null)
                {
                    m_GridView.Dispose();
                    m_GridView = null;
                }
                // These lists belong to the caller but are cleared in place, so a list shared with
                // other grids is emptied for them too.
                if (GridColumnRepositoryItemList != null)
                {
                    GridColumnRepositoryItemList.Clear();
                    GridColumnRepositoryItemList = null;
                }
                if (GridColumnAllowEditList != null)
                {
                    GridColumnAllowEditList.Clear();
                    GridColumnAllowEditList = null;
                }
                if (GridColumnDisplayFormatList != null)
                {
                    GridColumnDisplayFormatList.Clear();
                    GridColumnDisplayFormatList = null;
                }
                // The component container is released only on an explicit dispose, while the grid
                // and the lists above are released on every path.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // Any exception during disposal is written to the log at Error scope and not
                // rethrown.
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UCGridTableView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UCGridTableView";
            this.Size = new System.Drawing.Size(173, 49);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
