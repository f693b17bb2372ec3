/*
 * Wraps two user32 calls so a caller can start a system window move on any window handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using GalraNix.Entity;

namespace GalraNix.Helper
{
    public class WindowsAPI : Singleton<WindowsAPI>
    {
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool ReleaseCapture();

        public const int WM_SYSCOMMAND = 0x0112;
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public const int SC_MOVE = 0xF010;

        public const int HTCAPTION = 0x0002;

        public void PullFormMove(System.IntPtr handle)
        {
            // Capture is released first so the control holding the mouse gives it up and the
            // window manager can track the drag.
            ReleaseCapture();
            // SC_MOVE + HTCAPTION is 0xF012, a move issued as if the caption were grabbed, so the
            // window follows the mouse.
            SendMessage(handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
    }
}
