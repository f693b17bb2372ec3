/*
 * Lays out a list of captions and their values as caption/value cell pairs across a fixed number
 * of headerless grid columns. CreateGridControl builds a grid and view, wires the view's events,
 * adds the grid to this control through Invoke and binds a table built by GetGridDataSource.
 * RefreshDataSource rebuilds that table and rebinds it, and does nothing until a grid exists.
 * Values come from the first row of a source table, by field name or by position. View events are
 * passed on to this control's public events, and cell drawing formats float and double values
 * first.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LanraVel;
using ZenraBex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor
{
    public class UCGridKeyValue : XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GridControl m_GridControl;
        private GridView m_GridView;
        /// <summary>
        /// Keys are caption indexes, and only the keys are read. A caption whose index is a key has
        /// its value formatted with "yyyy-MM-dd" through CommonHelper.ChangeObjectToString. The
        /// string values are never used.
        /// </summary>
        public Dictionary<int, string> DataTableColumnDisplayFormat;
        /// <summary>
        /// Read only while CreateGridControl builds the columns, so it must be set before that
        /// call. Changing it later leaves existing columns as they are.
        /// </summary>
        public bool GridViewIsEdit = false;

        public delegate void GridViewShowingEditorHandler(object sender, CancelEventArgs e);
        public event GridViewShowingEditorHandler GridViewShowingEditor;

        public delegate void GridViewCustomRowCellEditHandler(object sender, CustomRowCellEditEventArgs e);
        public event GridViewCustomRowCellEditHandler GridViewCustomRowCellEdit;

        public delegate void GridViewCellValueChangedHandler(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e);
        public event GridViewCellValueChangedHandler GridViewCellValueChanged;

        public delegate void GridViewCustomDrawCellHandler(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e);
        public event GridViewCustomDrawCellHandler GridViewCustomDrawCell;

        public delegate void GridViewCustomRowCellEditForEditingHandler(object sender, CustomRowCellEditEventArgs e);
        public event GridViewCustomRowCellEditForEditingHandler GridViewCustomRowCellEditForEditing;

        public delegate void GridViewHiddenEditorHandler(object sender, EventArgs e);
        public event GridViewHiddenEditorHandler GridViewHiddenEditor;

        /// <summary>
        /// Applied in SetGridViewDisplayDefault when the grid is created, so it must be set before
        /// CreateGridControl.
        /// </summary>
        public int GridRowHeight = 25;

        public UCGridKeyValue()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The grid control, the view and the format dictionary are released and nulled whatever
        /// the value of disposing. Any exception is logged and not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try {
                if (this.m_GridControl != null)
                {
                    this.m_GridControl.Dispose();
                    this.m_GridControl = null;
                }

                if (this.m_GridView != null)
                {
                    this.m_GridView.Dispose();
                    this.m_GridView = null;
                }

                if (this.DataTableColumnDisplayFormat != null)
                {
                    this.DataTableColumnDisplayFormat.Clear();
                    this.DataTableColumnDisplayFormat = null;
                }

                if (disposing && (components != null))
                { components.Dispose(); }

                base.Dispose(disposing);

            } catch (Exception ex) {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UCGridKeyValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UCGridKeyValue";
            this.Size = new System.Drawing.Size(255, 39);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 设置表格属性
        /// </summary>
        private void SetGridViewDisplayDefault(GridView gridView)
        {
            // Turns off moving, resizing, filtering, grouping, headers, the row indicator and
            // focus highlighting, so the grid reads as a fixed layout.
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
            gridView.OptionsView.ShowIndicator = false;
            gridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridView.OptionsView.ShowColumnHeaders = false;
            gridView.RowHeight = this.GridRowHeight;
        }

        /// <summary>
        /// Each view event is routed to a private handler that raises the matching public event. A
        /// null view is skipped.
        /// </summary>
        private void LoadGridViewEventHandler(GridView gridView)
        {
            if (gridView != null) {
                gridView.ShowingEditor += new CancelEventHandler(gridView_ShowingEditor);
                gridView.CustomRowCellEdit += new CustomRowCellEditEventHandler(gridView_CustomRowCellEdit);

                gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridView_CellValueChanged);
                gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gridView_CustomDrawCell);
                gridView.CustomRowCellEditForEditing += new CustomRowCellEditEventHandler(gridView_CustomRowCellEditForEditing);
                gridView.HiddenEditor += new EventHandler(gridView_HiddenEditor);
            }
        }

        /// <summary>
        /// Columns are named "columnField" plus their index, the same names CreateGridControl gives
        /// as FieldName, so the grid binds by these names. A DataColumn made from a name alone
        /// holds strings.
        /// </summary>
        private DataTable CreateDataTable(int columnNumber)
        {
            DataTable dtNew = new DataTable();
            for (int i = 0; i < columnNumber; i++) {
                DataColumn dcId = new DataColumn("columnField" + i.ToString());
                dtNew.Columns.Add(dcId);
            }
            return dtNew;
        }

        /// <summary>
        /// Each caption fills two consecutive cells, caption then value, so with columnNum 4 a row
        /// holds two pairs.
        /// </summary>
        private DataTable GetGridDataSource(IList<string> captionList, DataTable dtSource, int columnNum, IList<string> fieldList)
        {
            DataTable dtNew = CreateDataTable(columnNum);

            int i = 0;
            DataRow dr = dtNew.NewRow();
            object objValue = null;
            // Real values are used only when the source has at least as many columns as captions
            // and at least one row. Otherwise every value is shown as "--". Only the first source
            // row is read.
            if (dtSource != null && dtSource.Columns.Count > captionList.Count - 1 && dtSource.Rows.Count > 0) {//显示历史数据的资讯
                for (int m = 0; m < captionList.Count; m++) {
                    dr[i++] = captionList[m];
                    // A fieldList entry at index m selects the source column by name, and an empty
                    // name gives a null value. With no fieldList, or one shorter than the
                    // captions, the value is read by position m.
                    if (fieldList != null && fieldList.Count > 0 && fieldList.Count > m)
                    {
                        if (!string.IsNullOrEmpty(fieldList[m]))
                        {
                            objValue = dtSource.Rows[0][fieldList[m]];
                        }
                        else
                        {
                            objValue = null;
                        }
                    }
                    else
                    {
                        objValue = dtSource.Rows[0][m];
                    }

                    // The key checked is the caption index m, not the cell index i.
                    if (DataTableColumnDisplayFormat != null && DataTableColumnDisplayFormat.ContainsKey(m))
                    {
                        dr[i++] = CommonHelper.ChangeObjectToString(objValue, "yyyy-MM-dd");
                    }
                    else
                    {
                        dr[i++] = DataTypeHelper.GetValueIfMaxValue(objValue, "--", 4);
                    }

                    // A row is added here when it fills exactly; a partly filled last row is added
                    // after the loop. Example: 5 captions with columnNumber 4 give 2 full rows and
                    // a third row holding the fifth pair.
                    if (i % columnNum == 0) {
                        dtNew.Rows.Add(dr);
                        dr = dtNew.NewRow();
                        i = 0;
                    }
                }
            } else {//不显示历史数据的资讯
                for (int n = 0; n < captionList.Count; n++) {
                    dr[i++] = captionList[n];
                    dr[i++] = "--";

                    if (i % columnNum == 0) {
                        dtNew.Rows.Add(dr);
                        dr = dtNew.NewRow();
                        i = 0;
                    }
                }
            }
            if (i > 0)
            {
                dtNew.Rows.Add(dr);
            }
            // Only the last column of each row is post-processed; with an even columnNum that
            // column holds values.
            int intindex = dtNew.Columns.Count - 1;
            for (int j = 0; j < dtNew.Rows.Count; j++)//全部行
            {
                string strvalue = dtNew.Rows[j][intindex].ToString();
                decimal flvalue = 0;
                // Parsing goes through decimal, so the digits are kept when reformatted.
                bool isfloat = decimal.TryParse(strvalue, out flvalue);
                if (isfloat)
                {
                    // Strings that parse and contain a dot are shown with four decimals and group
                    // separators. For example "1234.5" becomes "1,234.5000" under an English
                    // culture. Whole numbers such as "15", and text that does not parse, are left
                    // unchanged.
                    if (strvalue.Contains("."))
                    {
                        dtNew.Rows[j][intindex] = flvalue.ToString("N4");
                    }
                }
            }
            return dtNew;
        }

        /// <summary>
        /// A null fieldList makes every value be read by position.
        /// </summary>
        public void CreateGridControl(IList<string> captionList, DataTable dtSource, int columnNumber)
        {
            CreateGridControl(captionList, dtSource, columnNumber, null);
        }

        public void CreateGridControl(IList<string> captionList, DataTable dtSource, int columnNumber, IList<string> fieldList)
        {
            // With no captions no grid is created. m_GridControl then stays null, and
            // RefreshDataSource and the cell accessors do nothing.
            if (captionList == null || captionList.Count < 1)
            {
                return;
            }

            m_GridControl = new GridControl();
            m_GridControl.Dock = DockStyle.Fill;
            m_GridControl.Name = "m_GridControl";
            m_GridView = new GridView();
            m_GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            // MainView and GridControl are linked both ways before the options and events are
            // applied to the view.
            m_GridControl.MainView = m_GridView;
            m_GridView.GridControl = m_GridControl;
            SetGridViewDisplayDefault(m_GridView);

            LoadGridViewEventHandler(m_GridView);

            //创建表格列
            for (int i = 0; i < columnNumber; i++) {
                GridColumn gridColumn = new GridColumn();
                gridColumn.Caption = String.Empty;
                gridColumn.FieldName = "columnField" + i.ToString();
                gridColumn.Name = "columnName" + i.ToString();
                gridColumn.AppearanceHeader.Options.UseTextOptions = true;
                gridColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                gridColumn.OptionsColumn.FixedWidth = false;
                gridColumn.Visible = true;
                gridColumn.VisibleIndex = i;

                gridColumn.OptionsColumn.AllowEdit = GridViewIsEdit;

                m_GridView.Columns.Add(gridColumn);
            }

            // Control.Invoke throws InvalidOperationException while this control has no window
            // handle. CreateGridControl therefore needs the handle to exist first, and it can be
            // called from a worker thread.
            AddControlsDeledate deledate003 = AddControls;
            this.Invoke(deledate003, new object[] { m_GridControl });

            // The table is built on the calling thread, and only the binding runs on the UI
            // thread.
            DataTable dt = GetGridDataSource(captionList, dtSource, columnNumber, fieldList);
            AddDataDeledate dataAdd = AddData;
            m_GridControl.Invoke(dataAdd, new object[] { dt });
        }

        private delegate void AddControlsDeledate(Control control);
        /// <summary>
        /// Runs on the UI thread through Invoke, so the grid becomes a child of this control there.
        /// </summary>
        private void AddControls(Control control)
        {
            this.Controls.Add(control);
        }

        private delegate void AddDataDeledate(DataTable dt);
        /// <summary>
        /// Runs on the UI thread through Invoke. It sets the data source and then refreshes the
        /// view.
        /// </summary>
        private void AddData(DataTable dt)
        {
            m_GridControl.DataSource = dt;
            m_GridView.RefreshData();
        }

        public void RefreshDataSource(IList<string> captionList, DataTable dtSource, int columnNumber)
        {
            RefreshDataSource(captionList, dtSource, columnNumber, null);
        }

        /// <summary>
        /// Called after CreateGridControl to show new values with the same layout. If the grid has
        /// not been created it returns at once. If this control has no handle, the new table is
        /// built and then dropped.
        /// </summary>
        public void RefreshDataSource(IList<string> captionList, DataTable dtSource, int columnNumber, IList<string> fieldList)
        {
            if (m_GridControl != null)
            {
                DataTable dt = GetGridDataSource(captionList, dtSource, columnNumber, fieldList);
                if (this.IsHandleCreated)
                {
                    // m_GridControl is read once into a local because Dispose on another thread can
                    // null or dispose it between the first check and here.
                    GridControl gridControl = m_GridControl;
                    if (gridControl != null) //这里增加判断目的是因为，当单击表格设置该盘的按钮关闭窗口后，因该线程的操作导致m_GridControl被挥手掉了
                    {
                        try
                        {
                            gridControl.Invoke(new RefreshDataSourceDelegate(SetDataSource), new object[] { dt });
                        }
                        catch (ObjectDisposedException)
                        {
                            // An Invoke failure is ignored only when the grid was disposed during
                            // the call; otherwise the exception is rethrown.
                            if (!gridControl.IsDisposed) throw;
                        }
                        catch (InvalidOperationException)
                        {
                            if (!gridControl.IsDisposed) throw;
                        }
                    }
                }
            }
        }

        private delegate void RefreshDataSourceDelegate(DataTable dt);
        /// <summary>
        /// This checks m_GridControl again on the UI thread, because Dispose may have nulled it
        /// after the Invoke was queued.
        /// </summary>
        private void SetDataSource(DataTable dt)
        {
            if (m_GridControl != null)
            {
                m_GridControl.DataSource = dt;
                m_GridView.RefreshData();
            }
        }

        /// <summary>
        /// rowIndex is passed to the view as a row handle. columnIndex indexes the view's Columns
        /// in creation order. The value is written into the bound table.
        /// </summary>
        public void GridSetRowCellValue(int rowIndex, int columnIndex, object value)
        {
            if (m_GridView != null)
            {
                m_GridView.SetRowCellValue(rowIndex, m_GridView.Columns[columnIndex], value);
            }
        }

        /// <summary>
        /// Returns null when no grid has been created.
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
        /// The setter replaces only the field. MainView and the event subscriptions stay on the
        /// view made in CreateGridControl, while later refreshes and cell access use the new view.
        /// </summary>
        public GridView GridView
        {
            get { return m_GridView; }
            set { m_GridView = value; }
        }

        /// <summary>
        /// Returns the view's row handle, or -1 when no grid has been created.
        /// </summary>
        public int GridFocusedRowIndex
        {
            get
            {
                if (m_GridView != null)
                {
                    return m_GridView.FocusedRowHandle;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Returns -1 when there is no view or no focused column.
        /// </summary>
        public int GridFocusedColumnIndex
        {
            get
            {
                if (m_GridView != null && m_GridView.FocusedColumn != null)
                {
                    return m_GridView.FocusedColumn.ColumnHandle;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// The same CancelEventArgs is passed on, so a subscriber can set Cancel to stop the editor
        /// from opening.
        /// </summary>
        private void gridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (this.GridViewShowingEditor != null) {
                this.GridViewShowingEditor(sender, e);
            }
        }

        /// <summary>
        /// Passes CustomRowCellEdit on unchanged, so a subscriber can choose the editor for a cell.
        /// </summary>
        private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (this.GridViewCustomRowCellEdit != null) {
                this.GridViewCustomRowCellEdit(sender, e);
            }
        }

        /// <summary>
        /// Raised after a cell value has been written into the bound row.
        /// </summary>
        private void gridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (this.GridViewCellValueChanged != null) {
                this.GridViewCellValueChanged(sender, e);
            }
        }

        private void gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Only values boxed as float or double reach these branches. The table built by
            // GetGridDataSource holds strings, so its cells keep their text here.
            if (e.CellValue is float)
            {
                float value = (float)e.CellValue;
                // MaxValue and MinValue are shown as "--". Any other value gets four decimals, for
                // example 3.14159 shows as "3.1416".
                if (value == float.MaxValue || value == float.MinValue)
                {
                    e.DisplayText = "--";
                }
                else
                {
                    e.DisplayText = value.ToString("N4");
                }
            }
            else if (e.CellValue is double)
            {
                double value = (double)e.CellValue;
                if (value == double.MaxValue || value == double.MinValue)
                {
                    e.DisplayText = "--";
                }
                else
                {
                    e.DisplayText = value.ToString("N4");
                }
            }

            // Subscribers run after the default text is set, so they can replace it.
            if (this.GridViewCustomDrawCell != null) {
                this.GridViewCustomDrawCell(sender, e);
            }
        }

        /// <summary>
        /// Passes CustomRowCellEditForEditing on unchanged, so a subscriber can choose the editor
        /// used while editing.
        /// </summary>
        private void gridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (this.GridViewCustomRowCellEditForEditing != null) {
                this.GridViewCustomRowCellEditForEditing(sender, e);
            }
        }

        /// <summary>
        /// Passes HiddenEditor on after the view closes its active editor.
        /// </summary>
        private void gridView_HiddenEditor(object sender, EventArgs e)
        {
            if (this.GridViewHiddenEditor != null) {
                this.GridViewHiddenEditor(sender, e);
            }
        }
    }
}
