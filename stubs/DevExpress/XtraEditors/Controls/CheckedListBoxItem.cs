// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>One item of a checked list: Value, shown Description, check state and whether it can be changed.</summary>
    public class CheckedListBoxItem
    {
        public CheckedListBoxItem() { Enabled = true; }
        public CheckedListBoxItem(object value) : this() { Value = value; }
        public CheckedListBoxItem(object value, bool isChecked) : this(value) { CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object value, CheckState checkState) : this(value) { CheckState = checkState; }
        public CheckedListBoxItem(object value, CheckState checkState, bool enabled) : this(value, checkState) { Enabled = enabled; }
        public CheckedListBoxItem(object value, string description) : this(value) { Description = description; }
        public CheckedListBoxItem(object value, string description, CheckState checkState) : this(value, description) { CheckState = checkState; }
        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled) : this(value, description, checkState) { Enabled = enabled; }

        public object Value { get; set; }
        public string Description { get; set; }
        CheckState checkState;
        /// <summary>Raised when CheckState changes (the owning list redraws and raises ItemCheck).</summary>
        internal event System.EventHandler CheckStateChanged;
        public CheckState CheckState
        {
            get { return checkState; }
            set { if (checkState == value) return; checkState = value; var h = CheckStateChanged; if (h != null) h(this, System.EventArgs.Empty); }
        }
        public bool Enabled { get; set; }
        public object Tag { get; set; }
        public override string ToString() { return Description ?? (Value == null ? string.Empty : Value.ToString()); }
    }
}
