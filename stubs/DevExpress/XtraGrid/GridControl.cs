// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Data grid control: shows its DataSource (a DataTable, DataView, DataSet member or list) through its
    /// MainView (a GridView by default) on a DataGridView filling the control.
    /// </summary>
    [ToolboxItem(true)]
    public class GridControl : UserControl, ISupportInitialize, INavigatableControl
    {
        internal void RaiseMouseClick(MouseEventArgs e) { OnMouseClick(e); }

        /// <summary>The row handle that stands for "no row".</summary>
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        readonly GridDisplay display;
        readonly ViewRepositoryCollection viewCollection;
        readonly GridLevelTree levelTree;
        readonly RepositoryItemCollection repositoryItems;
        object dataSource;
        string dataMember = string.Empty;
        BaseView mainView;
        ControlNavigator embeddedNavigator;
        bool useEmbeddedNavigator;
        int updateCount, initCount;

        public GridControl()
        {
            display = new GridDisplay(this) { Dock = DockStyle.Fill };
            Controls.Add(display);
            viewCollection = new ViewRepositoryCollection(this);
            levelTree = new GridLevelTree(this);
            repositoryItems = new RepositoryItemCollection();
            MainView = defaultView = CreateDefaultView();
        }

        BaseView defaultView;

        internal GridDisplay Display { get { return display; } }

        protected virtual BaseView CreateDefaultView() { return new GridView(); }

        #region data

        /// <summary>The data shown: a DataTable, DataView, DataSet (with DataMember), IListSource or IList.</summary>
        [DefaultValue(null), AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (mainView != null) mainView.OnDataSourceChanged();
                OnDataSourceChanged(EventArgs.Empty);
            }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value ?? string.Empty; if (mainView != null) mainView.OnDataSourceChanged(); }
        }

        public event EventHandler DataSourceChanged;
        protected virtual void OnDataSourceChanged(EventArgs e) { if (DataSourceChanged != null) DataSourceChanged(this, e); }

        /// <summary>Reads the data source again (for lists that do not report their changes).</summary>
        public virtual void RefreshDataSource()
        {
            if (mainView != null) mainView.RefreshData();
        }

        #endregion

        #region views

        /// <summary>The view the grid shows.</summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value) return;
                BaseView old = mainView;
                mainView = value;
                if (old != null && old.GridControl == this) old.OnDataSourceChanged();
                if (old != null && old == defaultView)
                {
                    defaultView = null;
                    viewCollection.Remove(old);
                    old.SetGridControlCore(null);
                    old.Dispose();
                }
                display.ApplyLayout(null);
                if (value != null)
                {
                    if (value.GridControl != this) value.SetGridControlCore(this);
                    viewCollection.Add(value);
                    value.OnDataSourceChanged();
                }
            }
        }

        public BaseView DefaultView { get { return mainView; } }
        public BaseView FocusedView { get { return mainView; } set { } }
        public BaseView KeyboardFocusView { get { return mainView; } }
        public ViewRepositoryCollection ViewCollection { get { return viewCollection; } }
        public GridLevelTree LevelTree { get { return levelTree; } }
        /// <summary>Detail views are not shown by this stand-in: the flag is kept for the designer code that sets it.</summary>
        public bool ShowOnlyPredefinedDetails { get; set; }

        /// <summary>Editors that columns of the grid's views use (ColumnEdit).</summary>
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }

        /// <summary>Shows context menus of the grid's views when set.</summary>
        public IDXMenuManager MenuManager { get; set; }

        #endregion

        #region update locking

        internal bool IsLockUpdate { get { return updateCount > 0 || initCount > 0; } }

        /// <summary>Layout changes of the views wait until the matching EndUpdate.</summary>
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) Flush(); }

        public void BeginInit() { initCount++; }
        /// <summary>Ends initialization of the grid and of its views (a view left in BeginInit is released too).</summary>
        public void EndInit()
        {
            if (initCount == 0 || --initCount > 0) return;
            foreach (BaseView v in viewCollection) v.ResetInit();
            Flush();
        }

        void Flush()
        {
            var cv = mainView as ColumnView;
            if (cv == null) return;
            cv.FlushPendingLayout();
            display.RequestRowSync();
        }

        #endregion

        #region embedded navigator

        public bool UseEmbeddedNavigator
        {
            get { return useEmbeddedNavigator; }
            set
            {
                useEmbeddedNavigator = value;
                if (!value && embeddedNavigator == null) return;
                ControlNavigator n = EmbeddedNavigator;
                if (n == null) return;
                n.Dock = DockStyle.Bottom;
                n.Visible = value;
            }
        }

        /// <summary>The record navigator shown under the grid when UseEmbeddedNavigator is on.</summary>
        public virtual ControlNavigator EmbeddedNavigator
        {
            get
            {
                if (embeddedNavigator == null)
                {
                    embeddedNavigator = CreateEmbeddedNavigator();
                    embeddedNavigator.Dock = DockStyle.Bottom;
                    embeddedNavigator.Visible = useEmbeddedNavigator;
                    if (embeddedNavigator.Parent != this) Controls.Add(embeddedNavigator);
                }
                return embeddedNavigator;
            }
        }

        protected virtual ControlNavigator CreateEmbeddedNavigator()
        {
            var n = new GridControlNavigator(this);
            n.SizeChanged += OnEmbeddedNavigator_SizeChanged;
            return n;
        }

        internal void InvalidateNavigator() { foreach (Control c in Controls) if (c is NavigatorBase) ((NavigatorBase)c).UpdateState(); }

        int INavigatableControl.RecordCount { get { var v = mainView as ColumnView; return v != null ? v.RowCount : 0; } }
        int INavigatableControl.Position { get { var v = mainView as ColumnView; return v != null ? v.FocusedRowHandle : -1; } }

        /// <summary>A navigator button: moves the focused row, appends a row or deletes the focused one.</summary>
        void INavigatableControl.DoAction(NavigatorButtonType type)
        {
            var v = mainView as ColumnView;
            if (v == null) return;
            switch (type)
            {
                case NavigatorButtonType.First: v.MoveFirst(); break;
                case NavigatorButtonType.Prev: v.MovePrev(); break;
                case NavigatorButtonType.Next: v.MoveNext(); break;
                case NavigatorButtonType.Last: v.MoveLast(); break;
                case NavigatorButtonType.Append: v.AddNewRow(); break;
                case NavigatorButtonType.Remove: v.DeleteRow(v.FocusedRowHandle); break;
            }
        }

        protected void OnEmbeddedNavigator_SizeChanged(object sender, EventArgs e) { PerformLayout(); }

        #endregion

        #region export

        /// <summary>Writes the shown view's visible columns and rows (as displayed) to an .xlsx workbook.</summary>
        public void ExportToXlsx(string filePath)
        {
            var view = mainView as ColumnView;
            var sheet = new StringBuilder();
            sheet.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            if (view != null)
            {
                List<GridColumn> cols = view.GetDisplayColumns();
                var header = new List<object>();
                foreach (GridColumn c in cols) header.Add(c.DisplayCaption);
                AppendRow(sheet, 1, header);
                for (int h = 0; h < view.RowCount; h++)
                {
                    var cells = new List<object>();
                    foreach (GridColumn c in cols)
                    {
                        object v = view.GetRowCellValue(h, c);
                        bool number = v is int || v is long || v is short || v is decimal || v is double || v is float || v is byte;
                        cells.Add(number && c.DisplayFormat.IsEmpty ? v : view.GetRowCellDisplayText(h, c));
                    }
                    AppendRow(sheet, h + 2, cells);
                }
            }
            sheet.Append("</sheetData></worksheet>");
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            using (var zip = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                Put(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                Put(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Put(zip, "xl/workbook.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Put(zip, "xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Put(zip, "xl/worksheets/sheet1.xml", sheet.ToString());
            }
        }

        static void AppendRow(StringBuilder sb, int row, List<object> cells)
        {
            sb.Append("<row r=\"").Append(row).Append("\">");
            for (int i = 0; i < cells.Count; i++)
            {
                string reference = ColumnName(i) + row;
                object v = cells[i];
                if (v is string || v == null)
                    sb.Append("<c r=\"").Append(reference).Append("\" t=\"inlineStr\"><is><t>").Append(SecurityElement.Escape((string)v ?? string.Empty)).Append("</t></is></c>");
                else
                    sb.Append("<c r=\"").Append(reference).Append("\"><v>").Append(Convert.ToString(v, CultureInfo.InvariantCulture)).Append("</v></c>");
            }
            sb.Append("</row>");
        }

        static string ColumnName(int index)
        {
            string s = string.Empty;
            for (index++; index > 0; index = (index - 1) / 26) s = (char)('A' + (index - 1) % 26) + s;
            return s;
        }

        static void Put(ZipArchive zip, string name, string content)
        {
            using (var w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false))) w.Write(content);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (BaseView v in new List<BaseView>(EnumerateViews())) v.Dispose();
            }
            base.Dispose(disposing);
        }

        IEnumerable<BaseView> EnumerateViews() { foreach (BaseView v in viewCollection) yield return v; }
    }
}
