// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>A keyboard shortcut (Keys with modifiers).</summary>
    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut() : this(Keys.None) { }
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
        public bool IsExist { get { return Key != Keys.None; } }
        public override string ToString() { return Key == Keys.None ? string.Empty : new KeysConverter().ConvertToString(Key); }
    }
}
