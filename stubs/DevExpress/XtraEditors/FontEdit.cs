// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A combo box listing the installed font family names.</summary>
    public class FontEdit : ComboBoxEdit
    {
        public FontEdit()
        {
            Properties.Items.BeginUpdate();
            foreach (var f in FontFamily.Families) Properties.Items.Add(f.Name);
            Properties.Items.EndUpdate();
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemFontEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemFontEdit Properties { get { return (RepositoryItemFontEdit)base.Properties; } }
        public override string EditorTypeName { get { return "FontEdit"; } }
    }
}
