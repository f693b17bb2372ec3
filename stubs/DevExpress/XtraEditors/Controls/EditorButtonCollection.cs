// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The buttons of a ButtonEdit; any change raises CollectionChanged so the editor rebuilds them.</summary>
    public class EditorButtonCollection : Collection<EditorButton>
    {
        public event EventHandler CollectionChanged;

        EditorButton defaultButton;

        /// <summary>Puts the editor's default button in; the first button added later replaces it (as designers add all buttons).</summary>
        public void SetDefaultButton(EditorButton button) { ClearItems(); base.InsertItem(0, Attach(button)); defaultButton = button; OnChanged(); }

        public void AddRange(EditorButton[] buttons) { DropDefault(); foreach (var b in buttons) base.InsertItem(Count, Attach(b)); OnChanged(); }
        void DropDefault()
        {
            if (defaultButton != null && Count == 1 && this[0] == defaultButton) { defaultButton.Changed -= OnButtonChanged; base.RemoveItem(0); }
            defaultButton = null;
        }
        public EditorButton VisibleButton(int index) { int i = -1; foreach (var b in this) if (b.Visible && ++i == index) return b; return null; }
        public int VisibleCount { get { int n = 0; foreach (var b in this) if (b.Visible) n++; return n; } }
        public void Assign(EditorButtonCollection source) { Clear(); if (source != null) foreach (var b in source) Add(b); }

        EditorButton Attach(EditorButton b) { b.Collection = this; b.Changed -= OnButtonChanged; b.Changed += OnButtonChanged; return b; }
        void OnButtonChanged(object sender, EventArgs e) { if (sender == defaultButton) defaultButton = null; OnChanged(); }
        void OnChanged() { var h = CollectionChanged; if (h != null) h(this, EventArgs.Empty); }

        protected override void InsertItem(int index, EditorButton item) { DropDefault(); index = Math.Min(index, Count); base.InsertItem(index, Attach(item)); OnChanged(); }
        protected override void SetItem(int index, EditorButton item) { base.SetItem(index, Attach(item)); OnChanged(); }
        protected override void RemoveItem(int index) { this[index].Changed -= OnButtonChanged; base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { defaultButton = null; foreach (var b in this) b.Changed -= OnButtonChanged; base.ClearItems(); OnChanged(); }
    }
}
