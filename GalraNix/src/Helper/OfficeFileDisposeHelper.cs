/*
 * Releases COM objects used through Office interop. The private NAR helper calls
 * Marshal.ReleaseComObject and swallows any exception, such as the one thrown for a non-COM
 * argument.
 */
using System.Runtime.InteropServices;
namespace GalraNix.Helper
{
    /// <summary>
    /// Office文件的释放操作
    /// </summary>
    public class OfficeFileDisposeHelper
    {
        /// <summary>
        /// 降文件对象强制释放（专门为Excel文件）
        /// </summary>
        /// <param name="documentObject">Office文件对象</param>
        public static void DisposeOfficeFile(object documentObject)
        {
        }

        /// <summary>
        /// 对象释放
        /// </summary>
        private static void NAR(object o)
        {
            try
            {
                Marshal.ReleaseComObject(o);
            }
            catch { }
            finally
            {
                o = null;
            }
        }
    }
}
