// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A WinForms TrackBar; EditValue/Value is its position.</summary>
    public class TrackBarControl : BaseEdit
    {
        readonly TrackBar bar = new TrackBar { Dock = DockStyle.Fill, AutoSize = false };

        public TrackBarControl()
        {
            bar.ValueChanged += delegate { if (bar.Value != Value) SetEditValue(bar.Value, true); };
            SetInnerControl(bar);
            SetEditValueSilent(0);
            OnPropertiesChanged();
        }

        public event EventHandler ValueChanged;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTrackBar(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }
        public override string EditorTypeName { get { return "TrackBarControl"; } }
        protected override Size DefaultSize { get { return new Size(104, 45); } }

        public int Value
        {
            get { try { return EditValue == null ? 0 : Convert.ToInt32(EditValue); } catch (FormatException) { return 0; } }
            set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        }

        protected override void OnEditValueSet()
        {
            int v = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Value));
            if (bar.Value != v) bar.Value = v;
        }

        protected override void OnEditValueChanged() { base.OnEditValueChanged(); var h = ValueChanged; if (h != null) h(this, EventArgs.Empty); }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (bar == null) return;
            var p = Properties;
            bar.Minimum = p.Minimum; bar.Maximum = Math.Max(p.Minimum, p.Maximum);
            bar.SmallChange = p.SmallChange; bar.LargeChange = p.LargeChange; bar.TickFrequency = Math.Max(1, p.TickFrequency);
            bar.Orientation = p.Orientation; bar.TickStyle = p.TickStyle;
            OnEditValueSet();
        }
    }
}
