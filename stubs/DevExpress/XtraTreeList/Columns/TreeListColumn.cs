// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Data;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// A column of a TreeList: shows the FieldName value of each node (from the node's record, or kept in the
    /// node for unbound columns) under its Caption, at VisibleIndex; the first visible column holds the tree.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class TreeListColumn : Component
    {
        readonly AppearanceObject appearanceHeader = new AppearanceObject();
        readonly FormatInfo format = new FormatInfo();
        readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();
        string caption, fieldName = string.Empty, name = string.Empty;
        int visibleIndex = -1, width = 75, minWidth = 20;
        bool visible;
        RepositoryItem columnEdit;
        System.Windows.Forms.SortOrder sortOrder;
        FixedStyle fixedStyle;

        public TreeListColumn()
        {
            appearanceHeader.Changed += delegate { Changed(); };
        }

        internal TreeList TreeList { get; set; }
        /// <summary>Position in the tree's Columns (the index into AppendNode's value array).</summary>
        internal int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }
        public string Name { get { return name; } set { name = value ?? string.Empty; } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? string.Empty; Changed(); } }
        /// <summary>The header text; the field name when no caption was given.</summary>
        public string Caption { get { return caption ?? fieldName; } set { caption = value; Changed(); } }
        public object Tag { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public System.Windows.Forms.SortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; Changed(); } }
        public System.Drawing.StringAlignment ImageAlignment { get; set; }
        /// <summary>A left-fixed column stays at the left edge when the tree scrolls sideways.</summary>
        public FixedStyle Fixed { get { return fixedStyle; } set { fixedStyle = value; Changed(); } }
        public FormatInfo Format { get { return format; } }
        public TreeListOptionsColumn OptionsColumn { get { return optionsColumn; } }
        public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
        /// <summary>Editor that shows and edits the cells (null: plain text).</summary>
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(); } }

        public int Width { get { return width; } set { width = value < minWidth ? minWidth : value; Changed(); } }
        public int MinWidth { get { return minWidth; } set { minWidth = value; if (width < value) width = value; Changed(); } }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (!value) visibleIndex = -1;
                else if (visibleIndex < 0) visibleIndex = TreeList == null ? 0 : TreeList.Columns.NextVisibleIndex(this);
                Changed();
            }
        }

        /// <summary>Order among the shown columns; a negative index hides the column.</summary>
        public int VisibleIndex
        {
            get { return visible ? visibleIndex : -1; }
            set { visibleIndex = value; visible = value >= 0; Changed(); }
        }

        void Changed() { if (TreeList != null) TreeList.LayoutChanged(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && TreeList != null) TreeList.Columns.Remove(this);
            base.Dispose(disposing);
        }
    }
}
