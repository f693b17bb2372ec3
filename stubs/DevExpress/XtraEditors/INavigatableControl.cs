// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors
{
    /// <summary>A control whose records a ControlNavigator moves through (a grid).</summary>
    public interface INavigatableControl
    {
        int RecordCount { get; }
        int Position { get; }
        void DoAction(NavigatorButtonType type);
    }
}
