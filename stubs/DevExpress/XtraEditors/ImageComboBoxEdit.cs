// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A combo box of ImageComboBoxItems: shows an item's Description, EditValue is its Value.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit() { Properties.TextEditStyle = TextEditStyles.DisableTextEditor; }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }

        protected override int IndexOfValue(object value)
        {
            var item = Properties.Items.GetItem(value);
            return item == null ? -1 : Properties.Items.IndexOf(item);
        }

        protected override object ItemToValue(object item) { var i = item as ImageComboBoxItem; return i != null ? i.Value : item; }
    }
}
