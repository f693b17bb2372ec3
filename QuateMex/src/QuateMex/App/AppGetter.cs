/*
 * Holds one shared AppGetter whose IApp component can be read or replaced, so other code reaches
 * the current component through AppGetter.Instance.AppComponent.
 */
using CyriTo;
using System.Windows.Forms;

namespace QuateMex.App
{
    public class AppGetter
    {
         #region 单例

        /// <summary>
        /// 静态实例
        /// </summary>
        private static volatile AppGetter _instance = null;
        private static readonly object Lockhelper = new object();
       
        private AppGetter()
        { }

        /// <summary>
        /// 实例访问
        /// </summary>
        public static AppGetter Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists; the inner check stops
                // two threads that both passed the outer check from each creating an instance.
                if (null == _instance)
                {
                    lock (Lockhelper)
                    {
                        if (null == _instance)
                        { _instance = new AppGetter(); }
                    }
                }
                return (_instance);
            }
        }
        #endregion

        /// <summary>
        /// Null until some caller assigns it; the getter never supplies a default.
        /// </summary>
        private IApp _appComponent;

        /// <summary>
        /// 提供统一的出口访问以根据新的逻件对其进行修改
        /// </summary>
        public IApp AppComponent
        {
            get { return _appComponent; }
            set { _appComponent = value; }
        }
    }
}
