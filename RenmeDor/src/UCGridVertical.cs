using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace RenmeDor
{
    /// <summary>
    /// 纵向表格控件：每个指标一行（行头为标题，字段为数据列），每条记录一列。
    /// 行、列均按序号读写单元格。
    /// </summary>
    public class UCGridVertical : XtraUserControl
    {
        public delegate void GridCellValueChangedHandler(object sender, CellValueChangedEventArgs e);
        public delegate void GridCustomDrawRowValueCellHandler(object sender, CustomDrawRowValueCellEventArgs e);
        public delegate void GridCustomRecordCellEditHandler(object sender, GetCustomRowCellEditEventArgs e);
        public delegate void GridCustomRecordCellEditForEditingHandler(object sender, GetCustomRowCellEditEventArgs e);
        public delegate void GridShowingEditorHandler(object sender, CancelEventArgs e);
        public delegate void GridHiddenEditorHandler(object sender, EventArgs e);

        public event GridCellValueChangedHandler GridCellValueChanged;
        public event GridCustomDrawRowValueCellHandler GridCustomDrawRowValueCell;
        public event GridCustomRecordCellEditHandler GridCustomRecordCellEdit;
        public event GridCustomRecordCellEditForEditingHandler GridCustomRecordCellEditForEditing;
        public event GridShowingEditorHandler GridShowingEditor;
        public event GridHiddenEditorHandler GridHiddenEditor;

        private readonly VGridControl m_GridControl;

        /// <summary>记录列宽</summary>
        public int GridRowColumnWidth = 120;
        /// <summary>行头宽</summary>
        public int GridRowHeaderWidth = 120;
        /// <summary>可否编辑</summary>
        public bool GridEditable = false;
        public LayoutViewStyle GridLayoutViewStyle = LayoutViewStyle.MultiRecordView;
        /// <summary>第一行（标题行）的对齐方式</summary>
        public HorzAlignment GridFirstRowCenterAlignment = HorzAlignment.Center;
        /// <summary>按行序号指定的编辑器</summary>
        public Dictionary<int, RepositoryItem> GridColumnRepositoryList;

        public UCGridVertical()
        {
            m_GridControl = new VGridControl();
            m_GridControl.Dock = DockStyle.Fill;
            m_GridControl.CellValueChanged += delegate(object sender, CellValueChangedEventArgs e) { if (GridCellValueChanged != null) GridCellValueChanged(sender, e); };
            m_GridControl.CustomDrawRowValueCell += delegate(object sender, CustomDrawRowValueCellEventArgs e) { if (GridCustomDrawRowValueCell != null) GridCustomDrawRowValueCell(sender, e); };
            m_GridControl.CustomRecordCellEdit += delegate(object sender, GetCustomRowCellEditEventArgs e) { if (GridCustomRecordCellEdit != null) GridCustomRecordCellEdit(sender, e); };
            m_GridControl.CustomRecordCellEditForEditing += delegate(object sender, GetCustomRowCellEditEventArgs e) { if (GridCustomRecordCellEditForEditing != null) GridCustomRecordCellEditForEditing(sender, e); };
            m_GridControl.ShowingEditor += delegate(object sender, CancelEventArgs e) { if (GridShowingEditor != null) GridShowingEditor(sender, e); };
            m_GridControl.HiddenEditor += delegate(object sender, EventArgs e) { if (GridHiddenEditor != null) GridHiddenEditor(sender, e); };
            this.Controls.Add(m_GridControl);
        }

        public VGridControl GridControl
        {
            get { return m_GridControl; }
        }

        public object DataSource
        {
            get { return m_GridControl.DataSource; }
        }

        /// <summary>焦点行序号（无焦点时 -1）</summary>
        public int GridFocusedRowIndex
        {
            get { return m_GridControl.FocusedRow == null ? -1 : m_GridControl.Rows.IndexOf(m_GridControl.FocusedRow); }
        }

        /// <summary>焦点记录（列）序号</summary>
        public int GridFocusedColumnIndex
        {
            get { return m_GridControl.FocusedRecord; }
        }

        /// <summary>
        /// 按行标题与字段名建行（两表按序号配对），绑定数据源。
        /// </summary>
        public void CreateGridControl(IList<string> headList, IList<string> fieldList, DataTable dtSource)
        {
            m_GridControl.BeginUpdate();
            try
            {
                m_GridControl.Rows.Clear();
                m_GridControl.RowHeaderWidth = GridRowHeaderWidth;
                m_GridControl.RecordWidth = GridRowColumnWidth;
                m_GridControl.Editable = GridEditable;
                m_GridControl.LayoutStyle = GridLayoutViewStyle;
                for (int i = 0; i < headList.Count; i++)
                {
                    EditorRow row = new EditorRow(i < fieldList.Count ? fieldList[i] : string.Empty);
                    row.Name = "row" + i;
                    row.Properties.Caption = headList[i];
                    row.Properties.ReadOnly = !GridEditable;
                    RepositoryItem item;
                    if (GridColumnRepositoryList != null && GridColumnRepositoryList.TryGetValue(i, out item))
                    {
                        row.Properties.RowEdit = item;
                    }
                    if (i == 0)
                    {
                        row.Appearance.HAlignment = GridFirstRowCenterAlignment;
                    }
                    m_GridControl.Rows.Add(row);
                }
                m_GridControl.DataSource = dtSource;
            }
            finally
            {
                m_GridControl.EndUpdate();
            }
        }

        /// <summary>换数据源，行不变。</summary>
        public void GridRefreshDataSource(DataTable dtSource)
        {
            m_GridControl.DataSource = dtSource;
        }

        /// <summary>重读当前数据源（值改过之后）。</summary>
        public void GridRefreshDataSource()
        {
            m_GridControl.RefreshDataSource();
        }

        /// <summary>第 rowIndex 行、第 recordIndex 条记录的值；行越界时 null。</summary>
        public object GridGetRowCell(int rowIndex, int recordIndex)
        {
            if (rowIndex < 0 || rowIndex >= m_GridControl.Rows.Count)
            {
                return null;
            }
            return m_GridControl.GetCellValue(m_GridControl.Rows[rowIndex], recordIndex);
        }

        public object GridGetRowCellValue(int rowIndex, int recordIndex)
        {
            return GridGetRowCell(rowIndex, recordIndex);
        }

        public void GridSetRowCell(int rowIndex, int recordIndex, object value)
        {
            if (rowIndex >= 0 && rowIndex < m_GridControl.Rows.Count)
            {
                m_GridControl.SetCellValue(m_GridControl.Rows[rowIndex], recordIndex, value);
            }
        }

        /// <summary>焦点移到指定行与记录。</summary>
        public void GridSetRowCellFocused(int rowIndex, int recordIndex)
        {
            if (rowIndex >= 0 && rowIndex < m_GridControl.Rows.Count)
            {
                m_GridControl.FocusedRecord = recordIndex;
                m_GridControl.FocusedRow = m_GridControl.Rows[rowIndex];
            }
        }
    }
}
