using System;
using System.Runtime.InteropServices;

namespace LorreNor
{
    public class CastleServiceHelper
    {
        #region 窗口消息传递

        /// <summary>
        /// 键盘按下
        /// </summary>
        public const int WM_KEYDOWN = 0x100;

        /// <summary>
        /// 键盘松开
        /// </summary>
        public const int WM_KEYUP = 0x101;

        /// <summary>
        /// 系统键按下
        /// </summary>
        public const int WM_SYSTEMKEYDOWN = 0x0104;

        /// <summary>
        /// 左方向键
        /// </summary>
        public const int VK_LEFT = 0x25;

        /// <summary>
        /// 上键按下
        /// </summary>
        public const int VK_UP = 0x26;

        /// <summary>
        /// 右键按下
        /// </summary>
        public const int VK_RIGHT = 0x27;

        /// <summary>
        /// 下键按下
        /// </summary>
        public const int VK_DOWN = 0x28;

        /// <summary>
        /// tab键
        /// </summary>
        public const int VK_TAB = 0x09;

        /// <summary>
        /// 支持滚轮
        /// </summary>
        public const int WM_MOUSEWHEEL = 0x20A;

        /// <summary>
        /// 鼠标悬浮
        /// </summary>
        public const int WM_MOUSEMOVE = 0x200;

        /// <summary>
        /// 前后翻页
        /// </summary>
        public const int VK_PRIOR = 33;

        /// <summary>
        /// Page Down, paired with VK_PRIOR for Page Up; in hex these are 0x21 and 0x22.
        /// </summary>
        public const int VK_NEXT = 34;

        #endregion

        /// <summary>
        /// Blocks until the target window's procedure has handled the message. SetLastError lets
        /// Marshal.GetLastWin32Error report a failure. wParam and lParam are 32-bit here.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage", SetLastError = true)]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    }
}
