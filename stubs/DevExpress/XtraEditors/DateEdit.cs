// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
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
            return DateTime.TryParse(Convert.ToString(v), out d) ? d : null;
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

        /// <summary>Typed text is taken as soon as it is a whole date of the mask, else when validated (Enter, leaving the box); in a grid cell the cell's editor takes it on closing.</summary>
        protected override bool CommitsOnValidate { get { DateTime d; return !InplaceMode && !DateTime.TryParseExact(MaskBox.Text, Properties.Mask.EditMask, CultureInfo.CurrentCulture, DateTimeStyles.None, out d); } }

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

        /// <summary>Arrow keys move the day in the open calendar (Left/Right a day, Up/Down a week); Enter takes it.</summary>
        protected override void OnPopupKeyDown(KeyEventArgs e)
        {
            var cal = PopupControl as DateEditCalendar;
            int days = e.KeyCode == Keys.Left ? -1 : e.KeyCode == Keys.Right ? 1 : e.KeyCode == Keys.Up ? -7 : e.KeyCode == Keys.Down ? 7 : 0;
            if (cal == null || days == 0 || e.Modifiers != Keys.None) return;
            cal.SetDate(Properties.Clamp(cal.SelectionStart.AddDays(days)));
            e.Handled = true;
        }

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
