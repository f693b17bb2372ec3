// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A date editor: typed dates (by the mask) or picked from a MonthCalendar drop-down; EditValue is a DateTime or null.</summary>
    public class DateEdit : PopupBaseEdit
    {
        public DateEdit() { }

        public event EventHandler DateTimeChanged;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        public override string EditorTypeName { get { return "DateEdit"; } }

        /// <summary>The date (DateTime.MinValue when empty).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : ToDate(EditValue) ?? DateTime.MinValue; }
            set { EditValue = value; }
        }

        static DateTime? ToDate(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is DateTime) return (DateTime)v;
            DateTime d;
            return DateTime.TryParse(Convert.ToString(v), out d) ? d : (DateTime?)null;
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set { var d = value is string ? ToDate(value) : null; base.EditValue = d.HasValue ? d.Value : value; }
        }

        protected override object ParseBoxText(string text)
        {
            var v = base.ParseBoxText(text);
            if (v is DateTime) return Properties.Clamp((DateTime)v);
            return text.Length == 0 && Properties.AllowNullInput == DevExpress.Utils.DefaultBoolean.True ? null : EditValue;
        }

        /// <summary>Typed text is taken when validated (Enter, leaving the box); in a grid cell the cell's editor takes it on closing.</summary>
        protected override bool CommitsOnValidate { get { return !InplaceMode; } }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            var h = DateTimeChanged; if (h != null) h(this, EventArgs.Empty);
        }

        protected override Control CreatePopupControl()
        {
            var cal = new DateEditCalendar();
            cal.DateSelected += delegate { ClosePopup(); };
            return cal;
        }

        protected override void OnPopupShowing(Control popup)
        {
            var cal = (DateEditCalendar)popup;
            cal.Font = Font;
            cal.ShowToday = Properties.ShowToday;
            cal.SetRange(Properties.MinValue, Properties.MaxValue != DateTime.MinValue && Properties.MaxValue > Properties.MinValue ? Properties.MaxValue : DateTime.MaxValue);
            cal.SetDate(ToDate(EditValue) ?? DateTime.Today);
        }

        protected override Size GetPopupSize(Control popup) { return popup.Size; }

        protected override object GetPopupEditValue()
        {
            var cal = PopupControl as DateEditCalendar;
            if (cal == null) return EditValue;
            var old = ToDate(EditValue);
            var d = cal.SelectionStart.Date;
            if (old.HasValue) d = d + old.Value.TimeOfDay;
            return Properties.Clamp(d);
        }
    }
}
