// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A time editor: EditValue is a DateTime; spinning moves the part under the caret (hour, minute, second).</summary>
    public class TimeEdit : BaseSpinEdit
    {
        public TimeEdit() { SetEditValueSilent(DateTime.Today); }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTimeEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }
        public override string EditorTypeName { get { return "TimeEdit"; } }

        [Bindable(true)]
        public DateTime Time
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override object ParseBoxText(string text)
        {
            var v = base.ParseBoxText(text);
            return v is DateTime || v == null ? v : EditValue;
        }

        protected override void DoSpin(bool isUp)
        {
            int sign = isUp ? 1 : -1;
            string t = MaskBox.Text;
            int colonsBefore = 0;
            for (int i = 0; i < Math.Min(SelectionStart, t.Length); i++) if (t[i] == ':') colonsBefore++;
            var step = colonsBefore == 0 ? TimeSpan.FromHours(sign) : colonsBefore == 1 ? TimeSpan.FromMinutes(sign) : TimeSpan.FromSeconds(sign);
            int caret = SelectionStart;
            SetEditValue(Time + step, true);
            ShowValue();
            SelectionStart = Math.Min(caret, MaskBox.Text.Length);
        }
    }
}
