// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a RadioGroup: its items and how many columns they are laid out in (0 = all in one row).</summary>
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        readonly RadioGroupItemCollection items = new RadioGroupItemCollection();
        int columns;
        HorzAlignment glyphAlignment = HorzAlignment.Default;

        public RepositoryItemRadioGroup() { items.CollectionChanged += delegate { OnPropertiesChanged(); }; EnableFocusRect = false; }

        public event EventHandler SelectedIndexChanged;

        public override string EditorTypeName { get { return "RadioGroup"; } }
        public RadioGroupItemCollection Items { get { return items; } }
        public int Columns { get { return columns; } set { columns = value; OnPropertiesChanged(); } }
        public HorzAlignment GlyphAlignment { get { return glyphAlignment; } set { glyphAlignment = value; OnPropertiesChanged(); } }
        public bool EnableFocusRect { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int i = items.GetItemIndexByValue(editValue);
            return i < 0 ? base.GetDisplayText(format, editValue) : items[i].Description;
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate(); base.Assign(item);
            var r = item as RepositoryItemRadioGroup;
            if (r != null && r.items != items) { items.Clear(); foreach (var i in r.items) items.Add(i); columns = r.columns; glyphAlignment = r.glyphAlignment; }
            EndUpdate();
        }

        protected override BaseEdit CreateEditorCore() { return new RadioGroup(); }
        internal void RaiseSelectedIndexChanged(object sender, EventArgs e) { var h = SelectedIndexChanged; if (h != null) h(sender, e); }
    }
}
