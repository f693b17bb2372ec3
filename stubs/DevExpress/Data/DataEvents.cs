// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    /// <summary>Selection change of a view: Action says added/removed/refreshed, ControllerRow the row handle.</summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, int.MinValue) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
