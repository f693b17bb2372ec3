// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
}
