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

        /// <summary>
        /// Under mono a press outside the open drop-down closes it first (AppClicked), and the bar's drop-down button that was
        /// pressed then finds it closed and opens it again: a left press on that button is left to the button, which closes it.
        /// </summary>
        public static void LeaveToOwnerButton(object sender, ToolStripDropDownClosingEventArgs e)
        {
            var button = ((ToolStripDropDown)sender).OwnerItem as ToolStripDropDownButton;
            if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked && Control.MouseButtons == MouseButtons.Left && button?.Owner != null
                && button.Owner.RectangleToScreen(button.Bounds).Contains(Control.MousePosition)) e.Cancel = true;
        }
    }
}
