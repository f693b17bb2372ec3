// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A group of WinForms RadioButtons made from Properties.Items, laid out in Properties.Columns columns.
    /// Choosing one sets EditValue to its Value and raises SelectedIndexChanged.
    /// </summary>
    public class RadioGroup : BaseEdit
    {
        readonly Panel panel = new Panel { Dock = DockStyle.Fill, BackColor = Color.Transparent };
        readonly List<RadioButton> buttons = new List<RadioButton>();
        int lastIndex = -1;

        public RadioGroup()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetInnerControl(panel);
            panel.Resize += delegate { LayoutButtons(); };
            OnPropertiesChanged();
        }

        public event EventHandler SelectedIndexChanged;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public override string EditorTypeName { get { return "RadioGroup"; } }

        /// <summary>Index of the item whose Value is EditValue (-1 for none); setting it chooses that item.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return chosen >= 0 && chosen < Properties.Items.Count && Equals(Properties.Items[chosen].Value, EditValue) ? chosen : Properties.Items.GetItemIndexByValue(EditValue); }
            set { Choose(value, false); }
        }

        // items may share a value (e.g. all null): the chosen index is kept beside EditValue
        int chosen = -1;

        void Choose(int index, bool fromUser)
        {
            object value = index < 0 || index >= Properties.Items.Count ? null : Properties.Items[index].Value;
            chosen = index;
            if (!Equals(value, EditValue)) { SetEditValue(value, fromUser); return; }
            ShowSelection();
            RaiseIndexChanged();
        }

        protected override void OnEditValueSet() { ShowSelection(); }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            RaiseIndexChanged();
        }

        void RaiseIndexChanged()
        {
            int i = SelectedIndex;
            if (i == lastIndex) return;
            lastIndex = i;
            Properties.RaiseSelectedIndexChanged(this, EventArgs.Empty);
            var h = SelectedIndexChanged; if (h != null) h(this, EventArgs.Empty);
        }

        void ShowSelection()
        {
            int sel = SelectedIndex;
            for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == sel;
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (panel == null) return;
            var items = Properties.Items;
            bool same = items.Count == buttons.Count;
            for (int i = 0; same && i < items.Count; i++) same = buttons[i].Tag == items[i];
            if (!same)
            {
                foreach (var b in buttons) { Detach(b); b.Dispose(); }
                buttons.Clear();
                panel.Controls.Clear();
                foreach (var item in items)
                {
                    var b = new RadioButton { Tag = item, AutoCheck = false, BackColor = Color.Transparent, UseMnemonic = false };
                    b.Click += OnButtonClick;
                    Attach(b);
                    buttons.Add(b);
                    panel.Controls.Add(b);
                }
            }
            var align = Properties.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].Text = items[i].Description;
                buttons[i].Enabled = items[i].Enabled && !Properties.ReadOnly;
                buttons[i].CheckAlign = align;
                buttons[i].TextAlign = align;
                if (Properties.Appearance.Options.UseForeColor && !Properties.Appearance.ForeColor.IsEmpty) buttons[i].ForeColor = Properties.Appearance.ForeColor;
            }
            ShowSelection();
            LayoutButtons();
        }

        void OnButtonClick(object sender, EventArgs e)
        {
            if (Properties.ReadOnly) return;
            int i = buttons.IndexOf((RadioButton)sender);
            if (i >= 0 && i != SelectedIndex) Choose(i, true);
            ShowSelection();
        }

        void LayoutButtons()
        {
            int n = buttons.Count;
            if (n == 0 || panel.Width <= 0) return;
            int cols = Properties.Columns > 0 ? Math.Min(Properties.Columns, n) : n;
            int rows = (n + cols - 1) / cols;
            var r = panel.ClientRectangle;
            if (Properties.BorderStyle != BorderStyles.NoBorder) r.Inflate(-2, -2);
            int w = Math.Max(1, r.Width / cols), h = Math.Max(1, r.Height / rows);
            for (int i = 0; i < n; i++)
                buttons[i].Bounds = new Rectangle(r.X + (i % cols) * w, r.Y + (i / cols) * h, w, h);
        }
    }
}
