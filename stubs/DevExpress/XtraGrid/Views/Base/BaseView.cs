// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of a GridControl's data; the grid shows its MainView.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;
        int updateCount, initCount;

        public string Name { get; set; }
        public object Tag { get; set; }

        /// <summary>The grid that owns this view; setting it puts the view into the grid's ViewCollection.</summary>
        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                GridControl old = gridControl;
                gridControl = value;
                if (old != null) old.ViewCollection.Remove(this);
                if (value != null && !value.ViewCollection.Contains(this)) value.ViewCollection.Add(this);
                OnGridControlChanged(old);
            }
        }
        internal void SetGridControlCore(GridControl grid) { GridControl old = gridControl; gridControl = grid; if (old != grid) OnGridControlChanged(old); }
        protected virtual void OnGridControlChanged(GridControl old) { }

        /// <summary>Whether this view is the one its grid shows.</summary>
        internal bool IsShown { get { return gridControl != null && gridControl.MainView == this; } }

        public bool IsFocusedView { get { return IsShown && gridControl.ContainsFocus; } }

        /// <summary>Layout changes wait until the outermost EndUpdate.</summary>
        public virtual void BeginUpdate() { updateCount++; }
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnEndUpdate(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        protected bool IsLockUpdate { get { return updateCount > 0 || initCount > 0 || (gridControl != null && gridControl.IsLockUpdate); } }
        protected virtual void OnEndUpdate() { }

        public virtual void BeginInit() { initCount++; }
        public virtual void EndInit() { if (initCount > 0 && --initCount == 0) OnEndUpdate(); }
        internal void ResetInit() { if (initCount > 0) { initCount = 0; } }

        /// <summary>Number of rows the view shows.</summary>
        public virtual int RowCount { get { return 0; } }

        public virtual void Invalidate() { if (IsShown) gridControl.Display.Invalidate(); }
        public virtual void RefreshData() { }
        public virtual void LayoutChanged() { }

        // Mouse, key and focus events of the grid while this view is shown (sender is the view).
        public event MouseEventHandler MouseDown, MouseUp, MouseMove, MouseWheel;
        public event EventHandler Click, DoubleClick, MouseEnter, MouseLeave, GotFocus, LostFocus;
        public event KeyEventHandler KeyDown, KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler DataSourceChanged;

        internal void RaiseMouse(int kind, MouseEventArgs e)
        {
            MouseEventHandler h = kind == 0 ? MouseDown : kind == 1 ? MouseUp : kind == 2 ? MouseMove : MouseWheel;
            if (h != null) h(this, e);
        }
        internal void RaiseEvent(int kind, EventArgs e = null)
        {
            EventHandler h = kind == 0 ? Click : kind == 1 ? DoubleClick : kind == 2 ? MouseEnter : kind == 3 ? MouseLeave : kind == 4 ? GotFocus : LostFocus;
            if (h != null) h(this, e ?? EventArgs.Empty);
        }
        internal void RaiseKey(bool down, KeyEventArgs e) { KeyEventHandler h = down ? KeyDown : KeyUp; if (h != null) h(this, e); }
        internal void RaiseKeyPress(KeyPressEventArgs e) { if (KeyPress != null) KeyPress(this, e); }
        protected void RaiseDataSourceChanged() { if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty); }

        internal protected virtual void OnDataSourceChanged() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && gridControl != null)
            {
                GridControl g = gridControl;
                if (g.MainView == this) g.MainView = null;
                g.ViewCollection.Remove(this);
                gridControl = null;
            }
            base.Dispose(disposing);
        }
    }
}
