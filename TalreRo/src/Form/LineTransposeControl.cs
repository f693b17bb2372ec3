using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace TalreRo.Form
{
    /// <summary>
    /// 行转列: shows the focused row of a report grid as a two-column list (column caption, cell text) and follows
    /// the grid's focused row. Map holds the rows shown, keyed by column caption.
    /// </summary>
    public class LineTransposeControl : UserControl
    {
        private readonly DevExpress.XtraGrid.GridControl _grid;
        private readonly GridView _view;
        private GridView _source;

        /// <summary>
        /// The grid whose focused row is shown.
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControl;

        /// <summary>
        /// Caption -> cell text of the row shown.
        /// </summary>
        public Dictionary<string, string> Map = new Dictionary<string, string>();

        public LineTransposeControl()
        {
            _grid = new DevExpress.XtraGrid.GridControl { Dock = DockStyle.Fill };
            _view = new GridView();
            _grid.MainView = _view;
            _view.OptionsBehavior.Editable = false;
            Controls.Add(_grid);
        }

        /// <summary>
        /// Shows the focused row of the view and keeps following it.
        /// </summary>
        public void UpdateData(GridView view)
        {
            if (_source != view)
            {
                if (_source != null) _source.FocusedRowChanged -= SourceFocusedRowChanged;
                _source = view;
                if (_source != null) _source.FocusedRowChanged += SourceFocusedRowChanged;
            }
            Map.Clear();
            var table = new DataTable("LineTranspose");
            table.Columns.Add("项目");
            table.Columns.Add("数值");
            if (view != null && view.FocusedRowHandle >= 0)
            {
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.VisibleColumns)
                {
                    string caption = string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption;
                    string text = view.GetRowCellDisplayText(view.FocusedRowHandle, column);
                    Map[caption] = text;
                    table.Rows.Add(caption, text);
                }
            }
            _grid.DataSource = table;
        }

        private void SourceFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            UpdateData(_source);
        }
    }
}
