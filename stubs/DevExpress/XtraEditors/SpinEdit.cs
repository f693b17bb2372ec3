// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A number editor: EditValue is a decimal kept in Properties' range; spinning adds/subtracts Increment.</summary>
    public class SpinEdit : BaseSpinEdit
    {
        public SpinEdit() { SetEditValueSilent(0m); }

        public event EventHandler ValueChanged;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        public override string EditorTypeName { get { return "SpinEdit"; } }

        [Bindable(true)]
        public decimal Value
        {
            get { return ToDecimal(EditValue); }
            set { EditValue = Properties.Clamp(value); }
        }

        static decimal ToDecimal(object v)
        {
            if (v == null || v is DBNull) return 0m;
            try { return Convert.ToDecimal(v, CultureInfo.CurrentCulture); }
            catch (FormatException) { return 0m; }
            catch (InvalidCastException) { return 0m; }
            catch (OverflowException) { return 0m; }
        }

        protected override void DoSpin(bool isUp)
        {
            var v = Properties.Clamp(Value + (isUp ? Properties.Increment : -Properties.Increment));
            SetEditValue(v, true);
        }

        protected override object ParseBoxText(string text)
        {
            var v = base.ParseBoxText(text);
            if (v == null) return Properties.AllowNullInput == DevExpress.Utils.DefaultBoolean.True ? null : Properties.Clamp(0m);
            decimal d;
            if (v is decimal) d = (decimal)v;
            else if (!decimal.TryParse(Convert.ToString(v), NumberStyles.Any, CultureInfo.CurrentCulture, out d)) return EditValue;
            return Properties.Clamp(d);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            var h = ValueChanged; if (h != null) h(this, EventArgs.Empty);
        }
    }
}
