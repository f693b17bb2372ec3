// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A combo box item holding a value (shown by the value's text).</summary>
    public class ComboBoxItem
    {
        public ComboBoxItem() { }
        public ComboBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public override string ToString() { return Value == null ? string.Empty : Value.ToString(); }
    }
}
