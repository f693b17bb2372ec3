// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid.Localization
{
    /// <summary>Supplies the grid's UI texts; assign a subclass to Active to translate them.</summary>
    public class GridLocalizer
    {
        static GridLocalizer active = new GridLocalizer();

        public static GridLocalizer Active { get { return active; } set { active = value ?? new GridLocalizer(); } }

        public virtual string Language { get { return "English"; } }

        public virtual string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.FindControlFindButton: return "Find";
                case GridStringId.FindControlClearButton: return "Clear";
                default: return id.ToString();
            }
        }
    }
}
