// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a ComboBoxEdit: its Items and the drop-down list size.</summary>
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        readonly ComboBoxItemCollection items;
        bool sorted;

        public RepositoryItemComboBox() : this(new ComboBoxItemCollection()) { }
        protected RepositoryItemComboBox(ComboBoxItemCollection items)
        {
            this.items = items;
            items.CollectionChanged += delegate { OnPropertiesChanged(); };
            DropDownRows = 7; DropDownItemHeight = 0; PopupSizeable = false;
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public ComboBoxItemCollection Items { get { return items; } }
        public int DropDownRows { get; set; }
        public int DropDownItemHeight { get; set; }
        public bool Sorted { get { return sorted; } set { sorted = value; OnPropertiesChanged(); } }
        public bool CycleOnDblClick { get; set; } = true;
        public bool UseCtrlScroll { get; set; }
        public bool AutoComplete { get; set; } = true;
        public bool CaseSensitiveSearch { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool HotTrackItems { get; set; } = true;

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            base.Assign(item);
            var c = item as RepositoryItemComboBox;
            if (c != null && c.items != items) { items.Assign(c.items); DropDownRows = c.DropDownRows; sorted = c.sorted; CycleOnDblClick = c.CycleOnDblClick; }
            EndUpdate();
        }

        protected override BaseEdit CreateEditorCore() { return new ComboBoxEdit(); }

        internal void RaiseSelectedIndexChanged(object sender, EventArgs e) { var h = SelectedIndexChanged; if (h != null) h(sender, e); }
        internal void RaiseSelectedValueChanged(object sender, EventArgs e) { var h = SelectedValueChanged; if (h != null) h(sender, e); }
    }
}
