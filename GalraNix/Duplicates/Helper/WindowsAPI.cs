/*
 * Starts a mouse drag of a window, given its handle, through two user32 calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using GalraNix.Entity;

namespace GalraNix.Helper
{ 
    public class WindowsAPI :  Singleton<WindowsAPI>  {

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        #region 函数调用

        /// <summary>
        /// 点击窗体左上角，系统菜单 鼠标拖动
        /// </summary>
        /// <param name="handle"></param>
        public void PullFormMove(IntPtr handle)
        {
            // Releasing the mouse capture first lets the system take over the drag; the command
            // value SC_MOVE + HTCAPTION (61458) asks the window to move as if its caption were
            // being dragged.
            ReleaseCapture();
            SendMessage(handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        #endregion

        /// <summary>
        /// 拖动窗体
        /// </summary>
        public const int WM_SYSCOMMAND = 274;//窗口消息 
        /// <summary>
        /// 移动窗口
        /// </summary>
        public const int SC_MOVE = 61456; 
        public const int HTCAPTION = 2;
        
        
    }
}
