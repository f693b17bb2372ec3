// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Controls
{
    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] { get { return (ImageComboBoxItem)base[index]; } set { base[index] = value; } }
        public void Add(string description, object value, int imageIndex) { Add(new ImageComboBoxItem(description, value, imageIndex)); }
        public void AddRange(ImageComboBoxItem[] items) { base.AddRange(items); }
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (var o in this) { var i = o as ImageComboBoxItem; if (i != null && Equals(i.Value, value)) return i; }
            if (value != null) foreach (var o in this) { var i = o as ImageComboBoxItem; if (i != null && i.Value != null && i.Value.ToString() == value.ToString()) return i; }
            return null;
        }
    }
}
