/*
 * Holds the one shared main framework form; reading MainForm blocks the calling thread, polling
 * every 100 ms, until some code has assigned it.
 */
using System.Threading;

namespace CyriTo
{
    /// <summary>
    /// 获取总框架窗体工厂
    /// </summary>
    public class MainFormFactory
    {
        public static ControlBaseForm mainForm = null;
        public static ControlBaseForm MainForm
        {
            get
            {
                while (mainForm == null)
                {
                    Thread.Sleep(100);
                }
                return MainFormFactory.mainForm;
            }
            set { MainFormFactory.mainForm = value; }
        }
    }
}
