// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.ObjectModel;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>The rows of a vertical grid; any change makes the grid show its rows again.</summary>
    public class VGridRows : Collection<BaseRow>
    {
        readonly VGridControl grid;
        public VGridRows(VGridControl grid) { this.grid = grid; }
        public BaseRow this[string name] { get { foreach (var r in this) if (r.Name == name) return r; return null; } }
        public void AddRange(BaseRow[] rows) { foreach (var r in rows) Add(r); }
        public BaseRow GetRowByFieldName(string fieldName) { foreach (var r in this) if (r.Properties.FieldName == fieldName) return r; return null; }
        protected override void InsertItem(int index, BaseRow item) { base.InsertItem(index, item); item.Grid = grid; Changed(); }
        protected override void RemoveItem(int index) { this[index].Grid = null; base.RemoveItem(index); Changed(); }
        protected override void ClearItems() { foreach (var r in this) r.Grid = null; base.ClearItems(); Changed(); }
        void Changed() { if (grid != null) grid.LayoutChanged(); }
    }
}
