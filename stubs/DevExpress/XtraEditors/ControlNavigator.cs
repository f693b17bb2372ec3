// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors
{
    /// <summary>A navigator moving through the records of NavigatableControl.</summary>
    public class ControlNavigator : NavigatorBase
    {
        INavigatableControl control;
        public INavigatableControl NavigatableControl { get { return control; } set { control = value; UpdateState(); } }
        protected override int RecordCount { get { return control == null ? 0 : control.RecordCount; } }
        protected override int CurrentRecordIndex { get { return control == null ? -1 : control.Position; } }
        protected override void DoAction(NavigatorButtonType type) { if (control != null) control.DoAction(type); }
    }
}
