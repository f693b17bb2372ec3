// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        AppearanceObject appearance = new AppearanceObject();
        public StyleObjectInfoArgs() { }
        public StyleObjectInfoArgs(GraphicsCache cache) : base(cache) { }
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) : base(cache, bounds, ObjectState.Normal) { if (appearance != null) this.appearance = appearance; }
        public AppearanceObject Appearance { get { return appearance; } set { appearance = value ?? new AppearanceObject(); } }
    }
}
