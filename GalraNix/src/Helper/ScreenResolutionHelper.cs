/*
 * Reports the size of the first screen's working area and the size of a running Excel window. The
 * screen size is read once when the class is first used and cached in a static field, while the
 * Excel size is fetched from the running instance on each call.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace GalraNix.Helper
{
    public class ScreenResolutionHelper
    {
        /// <summary>
        /// AllScreens[0] is the first screen in the system's list, not necessarily the primary one,
        /// and WorkingArea excludes taskbars and docked toolbars.
        /// </summary>
        private static Rectangle screenRectangle = System.Windows.Forms.Screen.AllScreens[0].WorkingArea;

        /// <summary>
        /// 屏幕的分辨率高度
        /// </summary>
        /// <returns></returns>
        public static int GetScreenHeight()
        {
            int height = screenRectangle.Height;

            return height;
        }
        /// <summary>
        /// 屏幕的分辨率宽度
        /// </summary>
        /// <returns></returns>
        public static int GetScreenWidth()
        {
            int width = screenRectangle.Width;

            return width;
        }
        /// <summary>
        /// 屏幕的分辨
        /// </summary>
        /// <returns></returns>
        private static Rectangle getScreenRectange()
        {
            // Rereads the working area and replaces the cached rectangle that the two public
            // getters return.
            screenRectangle = System.Windows.Forms.Screen.AllScreens[0].WorkingArea;

            return screenRectangle;
        }
        /// <summary>
        /// 返回当前应用程序的高度
        /// </summary>
        /// <returns></returns>
        public static int GetAppHeight()
        { 
            // Excel reports Height in points, not pixels; Convert.ToInt32 rounds to the nearest
            // integer with halves going to the even value, so 600.5 becomes 600.
            int height=System.Convert.ToInt32(((Excel._Application)_getCurrentRuningApp()).Height);

            return height;
        }
        /// <summary>
        /// 返回当前应用程序的宽度
        /// </summary> 
        /// <returns></returns>
        public static int GetAppWidth()
        {
            int width= System.Convert.ToInt32(((Excel._Application)_getCurrentRuningApp()).Width);

            return width;
        }

        /// <summary>
        /// 获取当前正在运行的应用
        /// </summary>
        /// <returns></returns> 
        private static object _getCurrentRuningApp()
        { 
           //获取当前正在运行的应用
            Excel.Application appHandle = Marshal.GetActiveObject("Excel.Application") as Excel.Application;
            // GetActiveObject throws COMException when no Excel instance is registered as running,
            // so null here means only that the object was not an Excel Application; the callers
            // then throw NullReferenceException reading its size.
            if (appHandle == null)
                return null;
            return appHandle;
        }
    }
}
