// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A combo box: the drop-down lists Properties.Items (a WinForms ListBox); picking one sets EditValue to it.
    /// Up/Down and the mouse wheel step through the items; typed text becomes the value when TextEditStyle allows.
    /// </summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        int lastIndex = -1;

        public ComboBoxEdit() { }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        /// <summary>Index of EditValue in Items (-1 when it is none of them); setting it picks that item.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return IndexOfValue(EditValue); }
            set
            {
                if (value < -1 || value >= Properties.Items.Count) throw new ArgumentOutOfRangeException("value");
                EditValue = value < 0 ? null : ItemToValue(Properties.Items[value]);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get { int i = SelectedIndex; return i < 0 ? EditValue : Properties.Items[i]; }
            set { int i = Properties.Items.IndexOf(value); if (i >= 0) SelectedIndex = i; else EditValue = value; }
        }

        /// <summary>Where an edit value is among the items.</summary>
        protected virtual int IndexOfValue(object value) { return value == null ? -1 : Properties.Items.IndexOf(value); }

        /// <summary>The edit value an item stands for.</summary>
        protected virtual object ItemToValue(object item) { return item; }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int i = SelectedIndex;
            if (i != lastIndex)
            {
                lastIndex = i;
                Properties.RaiseSelectedIndexChanged(this, EventArgs.Empty);
                var h = SelectedIndexChanged; if (h != null) h(this, EventArgs.Empty);
            }
            Properties.RaiseSelectedValueChanged(this, EventArgs.Empty);
            var v = SelectedValueChanged; if (v != null) v(this, EventArgs.Empty);
            if (ShowsTextOnButton) foreach (var b in ButtonControls) { b.AccessibleName = ButtonText((EditorButton)b.Tag); b.Invalidate(); }
        }

        /// <summary>Without its text box (HideTextEditor) the stretched drop-down button shows the chosen item.</summary>
        bool ShowsTextOnButton { get { return Properties.TextEditStyle == TextEditStyles.HideTextEditor && Properties.Buttons.Count == 1; } }

        protected override string ButtonText(EditorButton button) { return ShowsTextOnButton ? DisplayText : base.ButtonText(button); }

        protected override Control CreatePopupControl()
        {
            var list = new ListBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, IntegralHeight = false, TabStop = false };
            list.MouseClick += delegate(object s, MouseEventArgs e)
            {
                int i = list.IndexFromPoint(e.Location);
                if (i >= 0) { list.SelectedIndex = i; ClosePopup(); }
            };
            list.MouseMove += delegate(object s, MouseEventArgs e)
            {
                if (!Properties.HotTrackItems) return;
                int i = list.IndexFromPoint(e.Location);
                if (i >= 0 && i != list.SelectedIndex) list.SelectedIndex = i;
            };
            return list;
        }

        protected override void OnPopupShowing(Control popup)
        {
            var list = (ListBox)popup;
            list.Font = Font;
            list.BeginUpdate();
            list.Items.Clear();
            foreach (var item in Properties.Items) list.Items.Add(item);
            list.EndUpdate();
            list.SelectedIndex = SelectedIndex;
            int rows = Math.Max(1, Math.Min(Properties.DropDownRows, Math.Max(1, list.Items.Count)));
            int ih = Properties.DropDownItemHeight > 0 ? Properties.DropDownItemHeight : list.ItemHeight;
            list.Size = new Size(Width, rows * ih + 4);
        }

        protected override object GetPopupEditValue()
        {
            var list = PopupControl as ListBox;
            if (list == null || list.SelectedIndex < 0) return EditValue;
            return ItemToValue(Properties.Items[list.SelectedIndex]);
        }

        protected override void OnPopupKeyDown(KeyEventArgs e)
        {
            var list = PopupControl as ListBox;
            if (list == null || list.Items.Count == 0) return;
            if (e.KeyCode == Keys.Down) { list.SelectedIndex = Math.Min(list.Items.Count - 1, list.SelectedIndex + 1); e.Handled = true; }
            else if (e.KeyCode == Keys.Up) { list.SelectedIndex = Math.Max(0, list.SelectedIndex - 1); e.Handled = true; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || IsPopupOpen || Properties.ReadOnly || e.Alt) return;
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) { Step(e.KeyCode == Keys.Down ? 1 : -1); e.Handled = true; }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!Properties.ReadOnly && Properties.AllowMouseWheel && !IsPopupOpen && (!Properties.UseCtrlScroll || ModifierKeys == Keys.Control))
                Step(e.Delta < 0 ? 1 : -1);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (Properties.CycleOnDblClick && Properties.TextEditStyle != TextEditStyles.Standard && !Properties.ReadOnly && Properties.Items.Count > 0)
                SelectedIndex = (SelectedIndex + 1) % Properties.Items.Count;
        }

        void Step(int delta)
        {
            int n = Properties.Items.Count;
            if (n == 0) return;
            int i = SelectedIndex + delta;
            if (i < 0) i = 0;
            if (i >= n) i = n - 1;
            if (i != SelectedIndex) { SetEditValue(ItemToValue(Properties.Items[i]), true); }
        }
    }
}
