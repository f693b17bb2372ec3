using System;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 以主窗体为所有者显示对话框用的窗口句柄包装
    /// </summary>
    public class Win32Window : IWin32Window
    {
        private static readonly Win32Window instance = new Win32Window();

        public static Win32Window GetInstance()
        {
            return instance;
        }

        /// <summary>主窗体句柄；主窗体未登记时为0(无所有者)</summary>
        public IntPtr Handle
        {
            get
            {
                IApp app = ServiceHelper.GetService<IApp>();
                return app == null ? IntPtr.Zero : app.MainFormHandle;
            }
        }
    }
}
