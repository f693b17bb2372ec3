// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>The views a grid owns (its MainView and detail views).</summary>
    public class ViewRepositoryCollection : CollectionBase
    {
        readonly GridControl grid;
        public ViewRepositoryCollection(GridControl grid) { this.grid = grid; }
        public BaseView this[int index] { get { return (BaseView)InnerList[index]; } }
        public void Add(BaseView view) { if (view != null && !InnerList.Contains(view)) { InnerList.Add(view); if (view.GridControl != grid) view.SetGridControlCore(grid); } }
        public void AddRange(BaseView[] views) { foreach (BaseView v in views) Add(v); }
        public bool Contains(BaseView view) { return InnerList.Contains(view); }
        public void Remove(BaseView view) { InnerList.Remove(view); }
    }
}
