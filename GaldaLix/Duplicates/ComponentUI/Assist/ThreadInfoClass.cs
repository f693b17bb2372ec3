/*
 * Holds three values for a form opened on another thread: the form to show, an object to display
 * in it, and a callback parameter, each a plain get/set property over its private field with no
 * checks.
 */
using System.Windows.Forms;
namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 多线程打开时 需要传入的对象
    /// </summary>
    public class ThreadInfoClass
    {
        private Form showForm;

        private object obj;

        private object _params;

        /// <summary>
        /// 展示窗体
        /// </summary>
        public Form ShowForm
        {
            get { return showForm; }
            set { showForm = value; }
        }

        /// <summary>
        /// 展示参数
        /// </summary>
        public object Obj
        {
            get { return obj; }
            set { obj = value; }
        }

        /// <summary>
        /// 回调参数
        /// </summary>
        public object Params
        {
            get { return _params; }
            set { _params = value; }
        }
    }
}
