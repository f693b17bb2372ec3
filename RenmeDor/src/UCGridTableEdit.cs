/*
 * Wraps a DevExpress grid in a user control that builds its columns from a caption list and binds
 * a DataTable to them. Callers set the public Grid* fields first, then call one CreateGridControl
 * overload, which builds the GridControl and GridView and attaches the data source. After that,
 * the public helpers change cells, column editors and column appearance by column index. The
 * view's events are routed through private handlers: row-indicator text is computed here, float
 * and double cells are formatted here, and the rest is passed on to the control's own events.
 * GridRefreshDataSource runs the rebinding through Invoke so it happens on the control's thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;

using System.Collections;

namespace RenmeDor
{
    public class UCGridTableEdit :  XtraUserControl
    {
        /// <summary>
        /// Designer container; stays null unless components are added to it, in which case Dispose
        /// releases it.
        /// </summary>
        private IContainer components = null;
        private GridControl m_GridControl;  //嵌入GridControl
        private GridView m_GridView;        //嵌入GridView
        /// <summary>
        /// These public settings are read only while the grid is built, except GridShowIndicator
        /// and GridIndicatorRowList, which are also read each time the indicator is drawn; set them
        /// before calling CreateGridControl.
        /// </summary>
        public int GridIndicatorWidth = 40; //指示器宽度
        public int GridRowHeight = 25;      //行高
        public bool GridShowIndicator = false; //是否显示行标识
        /// <summary>
        /// When set, index 0 labels the header corner and index n+1 labels row n, so it needs one
        /// more entry than there are rows.
        /// </summary>
        public IList<string> GridIndicatorRowList = null;    //表格指示器内容列表，如"现金","合计"等，若为null则用默认数字表示
        /// <summary>
        /// Keyed by column position; an entry is applied only if GridColumnIsEdit is true when the
        /// columns are built or when GridColumnEditControl enables that column.
        /// </summary>
        public Dictionary<int, RepositoryItem> GridColumnRepositoryItemList = null;   //每一列编辑样式列表

        public bool GridColumnIsEdit = false;   //表格是否可编辑
        /// <summary>
        /// Holds whichever table is currently bound, either the repacked copy or the caller's table
        /// as passed in.
        /// </summary>
        public DataTable GridDataSource = null;

        public UCGridTableEdit()
        {
            InitializeComponent();
            // Fills its parent so the grid, also docked Fill, takes the whole host area.
            this.Dock = DockStyle.Fill;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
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

                // Clear empties the list object itself, so a caller still holding the same list or
                // dictionary sees it emptied too.
                if (GridIndicatorRowList != null)
                {
                    GridIndicatorRowList.Clear();
                    GridIndicatorRowList = null;
                }

                if (GridColumnRepositoryItemList != null)
                {
                    GridColumnRepositoryItemList.Clear();
                    GridColumnRepositoryItemList = null;
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // Any exception thrown while disposing, including from base.Dispose, is logged and
                // swallowed, so Dispose never throws.
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.ScpProcessLog);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "UCGridTableEdit";
            this.Size = new Size(236, 40);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 嵌入的GridView
        /// </summary>
        public GridView GridView
        {
            // The setter only swaps the field the helper methods use; it does not change the
            // MainView of the built GridControl.
            get { return m_GridView; }
            set { m_GridView = value; }
        }

        #region 表格初始化

        /// <summary>
        /// 设置GridView默认显示样式
        /// </summary>
        private void SetGridViewDisplayDefault(GridView gridView)
        {
            // Locks the layout: users cannot move, resize, filter or group columns, and the
            // focused cell and row are not highlighted.
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.OptionsCustomization.AllowColumnResizing = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsCustomization.AllowGroup = false;
            gridView.OptionsDetail.ShowDetailTabs = false;
            gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            gridView.OptionsFilter.AllowFilterEditor = false;
            gridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            gridView.OptionsFilter.AllowMRUFilterList = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridView.OptionsView.ShowColumnHeaders = true;
            // Indicator visibility, width and row height are copied once here, so changing the
            // public fields afterward has no effect on an existing view.
            gridView.OptionsView.ShowIndicator = GridShowIndicator;
            gridView.IndicatorWidth = GridIndicatorWidth;
            gridView.OptionsSelection.UseIndicatorForSelection = false;
            gridView.RowHeight = GridRowHeight;
        }

        /// <summary>
        /// 按列数产生默认列名的数据表
        /// </summary>
        private DataTable CreateDataTable(int columnNumber)
        {
            DataTable dataTable = new DataTable();
            for (int i = 0; i < columnNumber; i++)
            {
                // These generated names match the fallback FieldName given to columns in
                // InitializeGridControl, which is what lets positional binding work.
                DataColumn column = new DataColumn("columnField" + i.ToString());
                dataTable.Columns.Add(column);
            }
            return dataTable;
        }

        /// <summary>
        /// 将源数据按列序号复制到默认列名的数据表中
        /// </summary>
        private DataTable GetGridDataSource(IList<string> captionList, DataTable dtSource)
        {
            // A null source yields a null binding, and the grid then shows no rows.
            if (dtSource == null)
            {
                return null;
            }

            // Copies by column position into columns named columnField0..n-1; e.g. with 2 captions
            // and a 3-column source, source columns 0 and 1 are copied and column 2 is dropped.
            // The source must have at least as many columns as there are captions.
            DataTable dataTable = CreateDataTable(captionList.Count);
            for (int i = 0; i < dtSource.Rows.Count; i++)
            {
                DataRow row = dataTable.NewRow();
                for (int j = 0; j < captionList.Count; j++)
                {
                    row[j] = dtSource.Rows[i][j];
                }
                dataTable.Rows.Add(row);
            }
            return dataTable;
        }

        /// <summary>
        /// 挂接GridView事件
        /// </summary>
        private void LoadGridViewEventHandler(GridView gridView)
        {
            // Connects the view's events to the private handlers below; it is called once per
            // built view.
            if (gridView != null)
            {
                gridView.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(gridView_CustomDrawRowIndicator);
                gridView.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(gridView_CustomColumnDisplayText);
                gridView.CellValueChanged += new CellValueChangedEventHandler(gridView_CellValueChanged);
                gridView.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView_CustomDrawCell);
            }
        }

        /// <summary>
        /// 产生GridControl及各列
        /// </summary>
        private void InitializeGridControl(IList<string> captionList, IList<string> fieldList)
        {
            // With no captions, nothing is created and m_GridControl stays as it was, so callers
            // of this method need a non-empty caption list.
            if (captionList == null || captionList.Count < 1)
            {
                return;
            }

            m_GridControl = new GridControl();
            m_GridControl.Dock = DockStyle.Fill;
            m_GridControl.Name = "m_GridControl";

            m_GridView = new GridView();
            m_GridView.BorderStyle = BorderStyles.NoBorder;
            m_GridControl.MainView = m_GridView;
            // Linking in both directions makes this view the control's main view.
            m_GridView.GridControl = m_GridControl;

            SetGridViewDisplayDefault(m_GridView);
            LoadGridViewEventHandler(m_GridView);

            GridColumn column;
            GridColumn[] columns = new GridColumn[captionList.Count];
            for (int i = 0; i < captionList.Count; i++)
            {
                column = new GridColumn();
                column.Caption = captionList[i];
                // A fieldList shorter than the captions is allowed; the remaining columns fall
                // back to columnField{i}, e.g. 3 captions with 1 field name give fields [name,
                // columnField1, columnField2].
                if (fieldList != null && fieldList.Count > i)
                {
                    column.FieldName = fieldList[i];
                }
                else
                {
                    column.FieldName = "columnField" + i.ToString();
                }
                column.Name = "columnName" + i.ToString();
                column.AppearanceHeader.Options.UseTextOptions = true;
                column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                column.Visible = true;
                column.VisibleIndex = i;
                // Every column gets the same initial editability from GridColumnIsEdit;
                // GridColumnEditControl can later change single columns.
                column.OptionsColumn.AllowEdit = GridColumnIsEdit;
                column.OptionsColumn.FixedWidth = false;
                if (GridColumnIsEdit && GridColumnRepositoryItemList != null && GridColumnRepositoryItemList.ContainsKey(i))
                {
                    column.ColumnEdit = GridColumnRepositoryItemList[i];
                }
                columns[i] = column;
            }
            m_GridView.Columns.AddRange(columns);
            // Adding the control to Controls is what makes the grid visible in this user control.
            this.Controls.Add(m_GridControl);
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 按标题产生表格，数据按列序号绑定
        /// </summary>
        public void CreateGridControl(IList<string> captionList, DataTable dtSource)
        {
            // The grid binds to a repacked copy, so edits land in GridDataSource and not in
            // dtSource.
            InitializeGridControl(captionList, null);
            GridDataSource = GetGridDataSource(captionList, dtSource);
            m_GridControl.DataSource = GridDataSource;
        }

        /// <summary>
        /// 按标题和字段名产生表格
        /// </summary>
        public void CreateGridControl(IList<string> captionList, IList<string> fieldList, DataTable dtSource)
        {
            // Here the caller's table is bound directly, so the column field names must match its
            // column names and edits change dtSource itself.
            InitializeGridControl(captionList, fieldList);
            GridDataSource = dtSource;
            m_GridControl.DataSource = GridDataSource;
        }

        /// <summary>
        /// 刷新数据源
        /// </summary>
        public void GridRefreshDataSource(DataTable dtSource)
        {
            UpdateDataSource updateDataSource = new UpdateDataSource(UpdateDataSouce);
            // Control.Invoke runs the update on the thread that owns the control and blocks until
            // it finishes, so this can be called from a worker thread.
            this.Invoke(updateDataSource, new object[] { dtSource });
        }

        /// <summary>
        /// Does nothing until a grid has been built; the new table is bound as is, without the
        /// positional repacking done by the two-argument CreateGridControl.
        /// </summary>
        private void UpdateDataSouce(DataTable dtSource)
        {
            if (m_GridControl != null)
            {
                GridDataSource = dtSource;
                m_GridControl.DataSource = GridDataSource;
                m_GridView.RefreshData();
                m_GridControl.Refresh();
            }
        }

        /// <summary>
        /// 设置某列是否可编辑及其编辑控件
        /// </summary>
        public void GridColumnEditControl(bool isColumnEdit, int columnIndex, RepositoryItem item)
        {
            if (m_GridView == null)
            {
                return;
            }

            // The shared flag is overwritten by each call, so it also changes what any later
            // InitializeGridControl applies to all columns.
            GridColumnIsEdit = isColumnEdit;
            if (isColumnEdit)
            {
                m_GridView.Columns[columnIndex].OptionsColumn.AllowEdit = true;
                // An editor already on the column is never replaced. If none is set, a non-null
                // item is used; otherwise the dictionary entry for this index is used, if there is
                // one.
                if (m_GridView.Columns[columnIndex].ColumnEdit == null)
                {
                    if (item == null && GridColumnRepositoryItemList != null && GridColumnRepositoryItemList.ContainsKey(columnIndex))
                    {
                        m_GridView.Columns[columnIndex].ColumnEdit = GridColumnRepositoryItemList[columnIndex];
                    }
                    if (item != null)
                    {
                        m_GridView.Columns[columnIndex].ColumnEdit = item;
                    }
                }
            }
            else
            {
                // Disabling only blocks editing; the column keeps any editor it already has.
                m_GridView.Columns[columnIndex].OptionsColumn.AllowEdit = false;
            }
            // Refreshes the active editor so a change to the focused column takes effect at once.
            m_GridView.RefreshEditor(false);
        }

        /// <summary>
        /// 设置单元格的值
        /// </summary>
        public void GridSetRowCellValue(int rowIndex, int columnIndex, object value)
        {
            if (m_GridView != null)
            {
                // rowIndex is passed as a GridView row handle; with no sorting or grouping it
                // equals the visible row position.
                m_GridView.SetRowCellValue(rowIndex, m_GridView.Columns[columnIndex], value);
            }
        }

        /// <summary>
        /// 取得单元格的值
        /// </summary>
        public object GridGetRowCellValue(int rowIndex, int columnIndex)
        {
            if (m_GridView != null)
            {
                return m_GridView.GetRowCellValue(rowIndex, m_GridView.Columns[columnIndex]);
            }
            return null;
        }

        /// <summary>
        /// 设置列背景色
        /// </summary>
        public void GridSetColumnBackColor(int columnIndex, Color backColor)
        {
            // An index at or past the column count is ignored without error.
            if (m_GridView != null && m_GridView.Columns.Count > columnIndex)
            {
                m_GridView.Columns[columnIndex].AppearanceCell.BackColor = backColor;
            }
        }

        /// <summary>
        /// 设置列显示格式
        /// </summary>
        public void GridSetColumnDisplayFormat(int columnIndex, FormatType formatType, string format)
        {
            if (m_GridView != null && m_GridView.Columns.Count > columnIndex)
            {
                // The format string is read according to formatType, e.g. Numeric with "N2".
                m_GridView.Columns[columnIndex].DisplayFormat.FormatType = formatType;
                m_GridView.Columns[columnIndex].DisplayFormat.FormatString = format;
            }
        }

        #endregion

        #region GridView事件

        private void gridView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // The indicator text is chosen each time it is drawn. With a label list, a negative
            // handle (the header corner) takes entry 0 and row handle 2 takes entry 3. Without a
            // list, the corner shows a fixed caption and rows are numbered from 1.
            if (GridShowIndicator)
            {
                if (GridIndicatorRowList != null)
                {
                    if (e.RowHandle < 0)
                    {
                        e.Info.DisplayText = GridIndicatorRowList[0];
                        e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                        return;
                    }
                    e.Info.DisplayText = GridIndicatorRowList[e.RowHandle + 1];
                    return;
                }

                if (e.RowHandle < 0)
                {
                    e.Info.DisplayText = "序号";
                    return;
                }
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
            }
        }

        private void gridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Passes the view's event straight to subscribers of GridViewCustomColumnDisplayText;
            // with none, the default text is kept.
            if (customColumnDisplayTextHandler != null)
            {
                customColumnDisplayTextHandler(sender, e);
            }
        }

        private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (cellValueChangedHandler != null)
            {
                cellValueChangedHandler(sender, e);
            }
        }

        /// <summary>
        /// float or double MaxValue and MinValue are shown as "--". Any other value of those types
        /// is shown with N4, e.g. 1234.5 becomes "1,234.5000" under a culture that uses commas for
        /// groups. Values of other types keep their default text.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.CellValue is float)
            {
                float floatValue = (float)e.CellValue;
                if (floatValue == float.MaxValue || floatValue == float.MinValue)
                {
                    e.DisplayText = "--";
                }
                else
                {
                    e.DisplayText = floatValue.ToString("N4");
                }
            }
            else if (e.CellValue is double)
            {
                double doubleValue = (double)e.CellValue;
                if (doubleValue == double.MaxValue || doubleValue == double.MinValue)
                {
                    e.DisplayText = "--";
                }
                else
                {
                    e.DisplayText = doubleValue.ToString("N4");
                }
            }

            // Subscribers run after the built-in formatting, so they can override the text set
            // above.
            if (customDrawCellHandler != null)
            {
                customDrawCellHandler(sender, e);
            }
        }

        #endregion

        #region 自定义事件

        #region GridView CustomColumnDisplayText
        /// <summary>
        /// 列自定义显示内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void GridViewCustomColumnDisplayTextHandler(object sender, CustomColumnDisplayTextEventArgs e);
        private GridViewCustomColumnDisplayTextHandler customColumnDisplayTextHandler;
        public event GridViewCustomColumnDisplayTextHandler GridViewCustomColumnDisplayText
        {
            // Synchronized locks the control instance, so adding and removing handlers from
            // different threads cannot lose a subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.customColumnDisplayTextHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.customColumnDisplayTextHandler -= value;
            }
        }
        #endregion

        #region Grid View CellValueChanged
        /// <summary>
        /// DataRow中的值发生改变产生的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void GridViewCellValueChangedHandler(object sender, CellValueChangedEventArgs e);
        /// <summary>
        /// Raised from gridView_CellValueChanged after the view commits a cell value.
        /// </summary>
        private GridViewCellValueChangedHandler cellValueChangedHandler;
        public event GridViewCellValueChangedHandler GridViewCellValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.cellValueChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.cellValueChangedHandler -= value;
            }
        }
        #endregion

        #region Grid View CustomDrawCell
        public delegate void GridViewCustomDrawCellHandler(object sender, RowCellCustomDrawEventArgs e);
        /// <summary>
        /// Invoked at the end of gridView_CustomDrawCell for every cell the view draws.
        /// </summary>
        private GridViewCustomDrawCellHandler customDrawCellHandler;
        /// <summary>
        /// 绘制每一行的情况--i使用于表格中数据异常绘制处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public event GridViewCustomDrawCellHandler GridViewCustomDrawCell
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.customDrawCellHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.customDrawCellHandler -= value;
            }
        }
        #endregion
        #endregion
    }
}
