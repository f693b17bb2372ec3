// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A progress bar (WinForms ProgressBar); EditValue/Position is the value inside Minimum..Maximum.</summary>
    public class ProgressBarControl : BaseEdit
    {
        readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };

        public ProgressBarControl() { SetInnerControl(bar); SetEditValueSilent(0); OnPropertiesChanged(); }

        public event System.EventHandler PositionChanged;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        protected override Size DefaultSize { get { return new Size(100, 18); } }

        public int Position { get { return Properties.ToPosition(EditValue); } set { EditValue = Properties.ToPosition(value); } }
        public void Increment(int value) { Position = Position + value; }
        public void PerformStep() { Position = Position + Properties.Step; }

        protected override void OnEditValueSet()
        {
            bar.Value = Properties.ToPosition(EditValue);
            var h = PositionChanged; if (h != null) h(this, System.EventArgs.Empty);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (bar == null) return;
            bar.Minimum = Properties.Minimum;
            bar.Maximum = System.Math.Max(Properties.Minimum, Properties.Maximum);
            bar.Value = Properties.ToPosition(EditValue);
        }
    }
}
