// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>A row showing one field's values, edited with Properties.RowEdit.</summary>
    public class EditorRow : BaseRow
    {
        public EditorRow() { }
        public EditorRow(string fieldName) { Properties.FieldName = fieldName; Properties.Caption = fieldName; }
    }
}
