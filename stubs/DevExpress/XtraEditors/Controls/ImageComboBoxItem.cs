// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>An item of an image combo box: the shown Description, the edit Value and an image index.</summary>
    public class ImageComboBoxItem : ComboBoxItem
    {
        public ImageComboBoxItem() { ImageIndex = -1; }
        public ImageComboBoxItem(object value) : this() { Value = value; Description = value == null ? string.Empty : value.ToString(); }
        public ImageComboBoxItem(string description, object value) : this() { Description = description; Value = value; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex) { }
        public string Description { get; set; }
        public int ImageIndex { get; set; }
        public override string ToString() { return Description ?? base.ToString(); }
    }
}
