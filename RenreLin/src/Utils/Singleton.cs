/*
 * Keeps at most one open instance of form type T: Instance creates it lazily under a lock, and a
 * FormClosed handler clears the cached reference so the next access builds a fresh form.
 */
using System.Windows.Forms;

namespace RenreLin.Utils
{
    public class Singleton<T> where T : System.Windows.Forms.Form, new()
    {
        private static readonly object lockHelper = new object();

        private static T instance = null;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        private Singleton()
        {

        }

        #endregion

        #region public Properties

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockHelper)
                    {
                        // Checked again under the lock so two threads that both saw null do not
                        // each create a form.
                        if (instance == null)
                        {
                            instance = new T();

                            // 窗体关闭时，将 instance 置为 null，不然无论下次怎样调用，
                            // 得到的窗体实例还将是上次那个窗体。
                            instance.FormClosed += DestroyForm;
                        }
                    }
                }

                return instance;
            }
            // Assigning Instance replaces the cached form without attaching DestroyForm.
            set { instance = value; }
        }

        #endregion

        #region Function

        private static void DestroyForm(object sender, FormClosedEventArgs e)
        {
            instance = null;
        }
        #endregion
    }
}
