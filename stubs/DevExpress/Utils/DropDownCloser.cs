// Stand-in for DevExpress (not available here): how the stand-in's drop-downs close.
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Under mono a shown ToolStripDropDown stays the application's keyboard capture after Close until it is dismissed
    /// (a click outside it or Escape): keys go to the hidden drop-down, and once it is disposed the next click ends the
    /// program. Its internal Dismiss closes it and lets the capture go.
    /// </summary>
    internal static class DropDownCloser
    {
        static readonly MethodInfo dismiss = typeof(ToolStripDropDown).GetMethod("Dismiss", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(ToolStripDropDownCloseReason) }, null);

        public static void Close(ToolStripDropDown dropDown, ToolStripDropDownCloseReason reason)
        {
            if (dismiss != null) dismiss.Invoke(dropDown, new object[] { reason }); else dropDown.Close(reason);
        }
    }
}
