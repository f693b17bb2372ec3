// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A list box (see BaseListBoxControl) whose Items raise ListChanged.</summary>
    public class ListBoxControl : BaseListBoxControl, ISupportInitialize
    {
        readonly ListBoxItemCollection items = new ListBoxItemCollection();

        public ListBoxControl() { items.ListChanged += delegate { SyncItems(); }; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new ListBoxItemCollection Items { get { return items; } }

        void SyncItems()
        {
            if (DataSource != null) return;
            object sel = SelectedItem;
            base.BeginUpdate();
            base.Items.Clear();
            foreach (var i in items) base.Items.Add(i);
            base.EndUpdate();
            if (sel != null && base.Items.Contains(sel)) SelectedItem = sel;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
