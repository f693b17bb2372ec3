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

        /// <summary>Assigning the bound list again shows its items as they are now (a plain list tells no changes).</summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                if (value == null || value != base.DataSource) { base.DataSource = value; return; }
                string display = DisplayMember, member = ValueMember;
                base.DataSource = null;
                var kept = BindingContext?[value] as System.Windows.Forms.CurrencyManager;
                if (kept != null && kept.Position >= kept.Count) kept.Refresh(); // a kept position past the end of a shorter list is brought back within it
                base.DataSource = value;
                DisplayMember = display;
                ValueMember = member;
            }
        }

        /// <summary>Ending an update shows the bound list as it is now, as assigning it again does; the selected item stays selected where it is still there.</summary>
        public new void EndUpdate()
        {
            base.EndUpdate();
            if (DataSource == null) return;
            object sel = SelectedItem;
            DataSource = DataSource;
            if (sel != null && base.Items.Contains(sel)) SelectedItem = sel;
        }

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
