// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.Utils.Drawing
{
    [System.Flags]
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
    public enum IndicatorKind { Header, Row, Band, Footer, RowFooter }
}
