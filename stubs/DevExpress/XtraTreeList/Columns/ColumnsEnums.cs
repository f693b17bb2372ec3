// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList.Columns
{
    public enum FixedStyle { None, Left }
}
