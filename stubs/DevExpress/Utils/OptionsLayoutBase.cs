// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.Utils
{
    /// <summary>Which parts of a control's layout are saved and restored; FullLayout means all of them.</summary>
    public class OptionsLayoutBase
    {
        static readonly OptionsLayoutBase fullLayout = new OptionsLayoutBase();
        public static OptionsLayoutBase FullLayout { get { return fullLayout; } }
    }
}
