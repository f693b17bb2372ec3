// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// One column of a view: the data field it shows, its caption, place, width, format and editor.
    /// Changes are passed to the owning view, which re-lays out or re-sorts its grid.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class GridColumn : Component
    {
        string name = string.Empty, fieldName = string.Empty, caption = string.Empty, customizationCaption = string.Empty;
        bool visible;
        int visibleIndex = -1, width = 75, minWidth = 20, sortIndex = -1, groupIndex = -1;
        FixedStyle fixedStyle;
        ColumnSortOrder sortOrder;
        ColumnFilterInfo filterInfo = new ColumnFilterInfo();
        RepositoryItem columnEdit;
        UnboundColumnType unboundType;
        readonly FormatInfo displayFormat = new FormatInfo();
        readonly AppearanceObject appearanceCell = new AppearanceObject(), appearanceHeader = new AppearanceObject();

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            OptionsFilter = new OptionsColumnFilter();
            SummaryItem = new GridColumnSummaryItem();
            appearanceCell.Changed += delegate { Changed(false); };
            appearanceHeader.Changed += delegate { Changed(false); };
        }

        internal ColumnView view;
        /// <summary>The view whose Columns hold this column, or null.</summary>
        [Browsable(false)]
        public ColumnView View { get { return view; } }

        public string Name { get { return name; } set { name = value ?? string.Empty; } }
        public object Tag { get; set; }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; if (view != null) view.OnColumnDataChanged(this); }
        }

        /// <summary>Header text; when empty the grid shows the field name.</summary>
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; Changed(false); } }
        public string CustomizationCaption { get { return customizationCaption; } set { customizationCaption = value ?? string.Empty; } }
        internal string DisplayCaption { get { return caption.Length > 0 ? caption : fieldName; } }

        /// <summary>Shown or hidden; showing a hidden column appends it after the visible ones.</summary>
        public bool Visible
        {
            get { return view != null ? view.IsColumnShown(this) : visible; }
            set
            {
                if (view == null) { visible = value; if (!value) visibleIndex = -1; return; }
                if (value == view.IsColumnShown(this)) return;
                view.SetColumnVisibleIndex(this, value ? int.MaxValue : -1);
            }
        }

        /// <summary>Position among the visible columns; -1 hides the column, a larger value than the count appends it.</summary>
        public int VisibleIndex
        {
            get { return view != null ? view.GetColumnVisibleIndex(this) : (visible ? visibleIndex : -1); }
            set
            {
                if (view == null) { visibleIndex = value; visible = value >= 0; return; }
                view.SetColumnVisibleIndex(this, value);
            }
        }
        internal bool PendingVisible { get { return visible; } }
        internal int PendingVisibleIndex { get { return visibleIndex; } }

        public int Width { get { return width; } set { width = Math.Max(value, minWidth); Changed(false); } }
        public int MinWidth { get { return minWidth; } set { minWidth = Math.Max(0, value); if (width < minWidth) width = minWidth; Changed(false); } }
        internal void SetWidthFromGrid(int value) { width = value; }

        public FixedStyle Fixed { get { return fixedStyle; } set { fixedStyle = value; Changed(true); } }

        /// <summary>Format of the cell text (FormatType + FormatString).</summary>
        public FormatInfo DisplayFormat { get { return displayFormat; } }
        public AppearanceObject AppearanceCell { get { return appearanceCell; } }
        public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
        public OptionsColumn OptionsColumn { get; private set; }
        public OptionsColumnFilter OptionsFilter { get; private set; }
        public GridColumnSummaryItem SummaryItem { get; private set; }

        /// <summary>Editor used to show and edit the cells (check box, combo box ...); null means a text box.</summary>
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(true); } }

        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set { if (view != null) view.SetColumnSortOrder(this, value, false); else sortOrder = value; }
        }
        internal void SetSortOrderCore(ColumnSortOrder value) { sortOrder = value; }
        public int SortIndex
        {
            get { return view != null ? view.SortInfo.IndexOf(this) : sortIndex; }
            set { if (view != null) view.SetColumnSortIndex(this, value); else sortIndex = value; }
        }
        public ColumnSortMode SortMode { get; set; }
        public ColumnGroupInterval GroupInterval { get; set; }

        /// <summary>Grouping level; grouped columns are sorted before the others.</summary>
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; if (view != null) view.OnColumnDataChanged(this); } }

        public ColumnFilterInfo FilterInfo
        {
            get { return filterInfo; }
            set { filterInfo = value ?? new ColumnFilterInfo(); if (view != null) view.OnColumnDataChanged(this); }
        }
        public void ClearFilter() { FilterInfo = new ColumnFilterInfo(); }

        public UnboundColumnType UnboundType { get { return unboundType; } set { unboundType = value; if (view != null) view.OnColumnDataChanged(this); } }

        /// <summary>Index in the view's Columns.</summary>
        public int AbsoluteIndex { get { return view != null ? view.Columns.IndexOf(this) : -1; } }
        public int ColumnHandle { get { return AbsoluteIndex; } }

        /// <summary>Type of the column's values: from the unbound type, else from the data source's field.</summary>
        public Type ColumnType
        {
            get
            {
                switch (unboundType)
                {
                    case UnboundColumnType.Integer: return typeof(int);
                    case UnboundColumnType.Decimal: return typeof(decimal);
                    case UnboundColumnType.DateTime: return typeof(DateTime);
                    case UnboundColumnType.String: return typeof(string);
                    case UnboundColumnType.Boolean: return typeof(bool);
                    case UnboundColumnType.Object: return typeof(object);
                }
                Type t = view != null ? view.GetFieldType(fieldName) : null;
                return t ?? typeof(object);
            }
        }

        /// <summary>Widens the column to fit its caption and cell texts.</summary>
        public void BestFit() { if (view != null) view.BestFitColumn(this); }

        void Changed(bool layout) { if (view != null) view.OnColumnLayoutChanged(this, layout); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && view != null) view.Columns.Remove(this);
            base.Dispose(disposing);
        }

        public override string ToString() { return DisplayCaption; }
    }
}
