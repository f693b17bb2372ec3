// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    /// <summary>A component holding the application's default look and feel (UserLookAndFeel.Default).</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { if (container != null) container.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}
