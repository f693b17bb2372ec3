// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A check box (a WinForms CheckBox, or RadioButton for CheckStyle Radio) whose EditValue is
    /// Properties.ValueChecked/ValueUnchecked/ValueGrayed. A click steps the state; check edits of one
    /// parent with the same RadioGroupIndex uncheck each other.
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        ButtonBase box;
        CheckState state = CheckState.Unchecked;

        public CheckEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            CreateBox();
            SetEditValueSilent(Properties.ValueUnchecked);
        }

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public override string EditorTypeName { get { return "CheckEdit"; } }
        protected override Size DefaultSize { get { return new Size(75, 19); } }
        protected override bool HasDefaultBorder { get { return false; } }

        /// <summary>The caption (Properties.Caption).</summary>
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        [Bindable(true)]
        public bool Checked { get { return state == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }

        public CheckState CheckState
        {
            get { return state; }
            set { EditValue = Properties.ValueFromCheckState(value); }
        }

        void CreateBox()
        {
            bool radio = Properties.CheckStyle == CheckStyles.Radio;
            if (box != null && (box is RadioButton) == radio) return;
            ButtonBase b;
            if (radio) b = new RadioButton { AutoCheck = false };
            else b = new CheckBox { AutoCheck = false, ThreeState = true };
            ColorHelper.SetBackColor(b, Color.Transparent);
            b.Click += OnBoxClick;
            var old = box;
            box = b;
            SetInnerControl(b);
            if (old != null) { old.Click -= OnBoxClick; old.Dispose(); }
            ShowState();
        }

        // The box fills the editor; mono draws no caption line that does not fit, so in an editor shorter than its caption
        // (a 14-pixel table cell) the box keeps the caption's height, centred, and the editor clips it.
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (box == null) return;
            int h = Math.Max(Height, TextRenderer.MeasureText(box.Text, box.Font).Height);
            box.SetBounds(0, (Height - h) / 2, Width, h);
        }

        void OnBoxClick(object sender, EventArgs e) { Toggle(); }

        /// <summary>Steps the state as a click does (nothing when read-only).</summary>
        public void Toggle()
        {
            if (Properties.ReadOnly || !Enabled) return;
            if (Properties.CheckStyle == CheckStyles.Radio && Properties.RadioGroupIndex >= 0 && state == CheckState.Checked) return;
            SetEditValue(Properties.ValueFromCheckState(Properties.NextCheckState(state)), true);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && e.KeyChar == ' ') { Toggle(); e.Handled = true; }
        }

        protected override void OnEditValueSet()
        {
            var newState = Properties.CheckStateFromValue(EditValue);
            bool changed = newState != state;
            bool checkedChanged = (newState == CheckState.Checked) != (state == CheckState.Checked);
            state = newState;
            ShowState();
            if (state == CheckState.Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control c in Parent.Controls)
                {
                    var other = c as CheckEdit;
                    if (other != null && other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex && other.Checked) other.Checked = false;
                }
            if (checkedChanged) { Properties.RaiseCheckedChanged(this, EventArgs.Empty); var h = CheckedChanged; if (h != null) h(this, EventArgs.Empty); }
            if (changed) { Properties.RaiseCheckStateChanged(this, EventArgs.Empty); var h = CheckStateChanged; if (h != null) h(this, EventArgs.Empty); }
        }

        void ShowState()
        {
            if (box == null) return;
            var cb = box as CheckBox;
            if (cb != null) cb.CheckState = state;
            var rb = box as RadioButton;
            if (rb != null) rb.Checked = state == CheckState.Checked;
        }

        protected override void OnPropertiesChanged()
        {
            if (box == null) return;
            CreateBox();
            var p = Properties;
            box.Text = p.Caption;
            var align = p.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : p.GlyphAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            var cb = box as CheckBox; if (cb != null) cb.CheckAlign = align;
            var rb = box as RadioButton; if (rb != null) rb.CheckAlign = align;
            var h = p.Appearance.TextOptions.HAlignment;
            box.TextAlign = h == HorzAlignment.Center ? ContentAlignment.MiddleCenter : h == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            var s = Properties.CheckStateFromValue(EditValue);
            if (s != state) { state = s; ShowState(); }
            base.OnPropertiesChanged();
            ColorHelper.SetBackColor(box, Color.Transparent);
        }
    }
}
