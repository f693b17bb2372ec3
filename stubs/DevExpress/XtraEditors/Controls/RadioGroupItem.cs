// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>One choice of a RadioGroup: the edit Value it sets and the Description shown.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem() { Enabled = true; Description = string.Empty; }
        public RadioGroupItem(object value, string description) : this() { Value = value; Description = description ?? string.Empty; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }
        public override string ToString() { return Description; }
    }
}
