using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorreNor
{
    public static partial class DllImportHelper
    {
        /// <summary>
        /// 窗口在屏幕上的区域，按 Win32 RECT 的顺序放进 Rectangle（X=左, Y=上, Width=右, Height=下）；
        /// 句柄不是本程序的窗口时返回 false
        /// </summary>
        public static bool GetWindowRect(IntPtr hWnd, out Rectangle rect)
        {
            rect = Rectangle.Empty;
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return false;
            }
            Rectangle screen = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            rect = new Rectangle(screen.Left, screen.Top, screen.Right, screen.Bottom);
            return true;
        }
    }
}
