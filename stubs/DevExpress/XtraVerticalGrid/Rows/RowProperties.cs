// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>What a row shows: its caption, the data field, the editor and format of its cells.</summary>
    public class RowProperties
    {
        readonly FormatInfo format = new FormatInfo();
        public string FieldName { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        public RepositoryItem RowEdit { get; set; }
        public bool ReadOnly { get; set; }
        public FormatInfo Format { get { return format; } }
        public object Value { get; set; }
    }
}
