/*
 * Wraps user32 calls used to place and reparent forms and to save and restore a TreeView's scroll
 * positions. The working area of the screen showing the Excel main window is read once, when the
 * class is first used. FormLeftMargin lays forms out against that stored area. The scroll helpers
 * return an empty point or do nothing when the user32 entry point is missing.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;
namespace RenreLin.Utils
{
    public class WindowsAPI
    {
        /// <summary>
        /// Static initialization casts ExcelGlobals.Application to the Excel interface and reads
        /// Hwnd, so if that object is null or of another type, the class fails to initialize.
        /// </summary>
        private static Screen currentScreen = Screen.FromHandle(new IntPtr(((Excel._Application)ExcelGlobals.Application).Hwnd));
        private static Rectangle currentRectangle = currentScreen.WorkingArea;
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int Width, int Height, uint flags);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        private int WM_SYSCOMMAND = 274;
        private long SC_MAXIMIZE = 61488L;
        private long SC_MINIMIZE = 61472L;
        private long SC_CLOSE = 61536L;
        public const int SB_HORZ = 0x0;
        public const int SB_VERT = 0x1;

        enum WindowsZOrder : int
        {
            HWND_BOTTOM = 1,
            HWND_NOTOPMOST = -2,
            HWND_TOP = 0,
            HWND_TOPMOST = -1
        }

        /// <summary>
        /// Some names share a value, as in Win32: SWP_DRAWFRAME with SWP_FRAMECHANGED, and
        /// SWP_NOOWNERZORDER with SWP_NOREPOSITION.
        /// </summary>
        enum WindowsFlags : int
        {

            SWP_ASYNCWINDOWPOS = 0x4000,
            SWP_DEFERERASE = 0x2000,
            SWP_DRAWFRAME = 0x0020,
            SWP_FRAMECHANGED = 0x0020,
            SWP_HIDEWINDOW = 0x0080,
            SWP_NOACTIVATE = 0x0010,
            SWP_NOCOPYBITS = 0x0100,
            SWP_NOMOVE = 0x0002,
            SWP_NOOWNERZORDER = 0x0200,
            SWP_NOREDRAW = 0x0008,
            SWP_NOREPOSITION = 0x0200,
            SWP_NOSENDCHANGING = 0x0400,
            SWP_NOSIZE = 0x0001,
            SWP_NOZORDER = 0x0004,
            SWP_SHOWWINDOW = 0x0040
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetScrollPos(int hWnd, int nBar);

        [DllImport("user32.dll")]
        private static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        /// <summary>
        /// Fills the stored working area except for a strip on the left; for example, an area at x
        /// 0 that is 1920 wide, with margin 300, gives x 300 and width 1620. IntPtr.Zero as
        /// insert-after places the window at the top of the z-order.
        /// </summary>
        public static void FormLeftMargin(IntPtr form, int _MarginPx)
        {
            WindowsAPI.SetWindowPos(form, IntPtr.Zero,
            currentRectangle.X + _MarginPx,
            currentRectangle.Y,
            currentRectangle.Width - _MarginPx,
            currentRectangle.Height, (uint)WindowsFlags.SWP_SHOWWINDOW);
        }

        public static void SetFormPositionAndSize(IntPtr form, int _FormWidth, int _FormHeight, int x, int y)
        {
            WindowsAPI.SetWindowPos(form, IntPtr.Zero,
            x,
            y,
            _FormWidth,
            _FormHeight, (uint)WindowsFlags.SWP_SHOWWINDOW);
        }

        /// <summary>
        /// Takes the parent first, unlike SetParent, and returns the previous parent handle, or
        /// zero on failure.
        /// </summary>
        public static IntPtr SetFormParent(IntPtr pHandle, IntPtr cHandle)
        {
            return SetParent(cHandle, pHandle);
        }
        /// <summary>
        /// X holds the horizontal position and Y the vertical one.
        /// </summary>
        public static Point GetTreeViewScrollPos(TreeView treeView)
        {
            try
            {
                return new Point(
                    WindowsAPI.GetScrollPos((int)treeView.Handle, WindowsAPI.SB_HORZ),
                    WindowsAPI.GetScrollPos((int)treeView.Handle, WindowsAPI.SB_VERT));
            }
            catch (EntryPointNotFoundException) { return Point.Empty; } // no user32 scroll bars (mono)
        }
        public static void SetTreeViewScrollPos(TreeView treeView, Point scrollPosition)
        {
            try
            {
                WindowsAPI.SetScrollPos(treeView.Handle, WindowsAPI.SB_HORZ, scrollPosition.X, true);
                WindowsAPI.SetScrollPos(treeView.Handle, WindowsAPI.SB_VERT, scrollPosition.Y, true);
            }
            catch (EntryPointNotFoundException) { } // no user32 scroll bars (mono)
        }
    }
}
