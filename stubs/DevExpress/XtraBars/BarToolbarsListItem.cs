// Stand-in for DevExpress, written from the callers in the first commit (they only create it and set its
// caption): an item shown like a button.
namespace DevExpress.XtraBars
{
    public class BarToolbarsListItem : BarItem
    {
    }
}
