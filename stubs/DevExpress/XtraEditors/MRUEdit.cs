// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A combo box that puts each accepted text at the top of its items (most recently used first).</summary>
    public class MRUEdit : ComboBoxEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMRUEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMRUEdit Properties { get { return (RepositoryItemMRUEdit)base.Properties; } }
        public override string EditorTypeName { get { return "MRUEdit"; } }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            var text = Text;
            if (string.IsNullOrEmpty(text)) return;
            var items = Properties.Items;
            items.BeginUpdate();
            int i = items.IndexOf(text);
            if (i >= 0) items.RemoveAt(i);
            items.Insert(0, text);
            while (Properties.MaxItemCount > 0 && items.Count > Properties.MaxItemCount) items.RemoveAt(items.Count - 1);
            items.EndUpdate();
        }
    }
}
