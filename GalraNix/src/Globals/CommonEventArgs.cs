using System;

namespace GalraNix.Globals
{
    /// <summary>
    /// 指定输入参数为对象、EventArgs的事件数据的基类。
    /// </summary>
    public class CommonEventArgs : EventArgs
    {
        /// <summary>
        /// 输入参数，为对象类型。
        /// </summary>
        object obj;

        /// <summary>
        /// 输入参数，为EventArgs类型。
        /// </summary>
        private EventArgs eventArgs;

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="e">输入参数。</param>
        /// <param name="o">输入参数。</param>
        public CommonEventArgs(EventArgs e, object o)
        {
            // Both values are stored as given, and null is accepted for either one.
            EventArgs = e;
            // Obj carries an arbitrary payload next to the original EventArgs, so one handler
            // signature can pass both.
            Obj = o;
        }

        /// <summary>
        /// 获取或设置输入参数。
        /// </summary>
        public object Obj
        {
            get
            {
                return obj;
            }
            set
            {
                obj = value;
            }
        }

        /// <summary>
        /// 获取或设置输入参数。
        /// </summary>
        public EventArgs EventArgs
        {
            get
            {
                return eventArgs;
            }
            set
            {
                eventArgs = value;
            }
        }
    }
}
