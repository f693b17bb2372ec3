/*
 * Creates a TaskWorker bound to either a page or a WinForms control, attaches the work and
 * completion handlers, registers it with the task manager and starts it. Both overloads follow the
 * same steps in the same order.
 */
using System.Windows.Forms;
using LanraVel;

namespace PelveNor.Comm
{
    /// <summary>
    /// 任务管理器助手类
    /// </summary>
    public class TaskManagerHelper
    {
        /// <summary>
        /// The private constructor prevents instances; only the static methods are used.
        /// </summary>
        private TaskManagerHelper() { }


        /// <summary>
        /// 创建任务
        /// </summary>
        /// <param name="page">创建任务的页面</param>
        /// <param name="isRunBackground">是否在背景执行</param>
        /// <param name="name">任务名称</param>
        /// <param name="tw_DoWork">执行任务</param>
        public static void CreateTaskWorker(LanraVel.IPage page, bool isRunBackground, string name,
            bool isWorkerReportsProgress,
           System.ComponentModel.DoWorkEventHandler tw_DoWork, System.ComponentModel.RunWorkerCompletedEventHandler tw_RunWorkerCompleted)
        {
            TaskWorker tw = new TaskWorker(page, isRunBackground, name);

            // The handlers are attached before RunWorkerAsync, so the work started there already
            // has its DoWork subscriber.
            tw.DoWork += new System.ComponentModel.DoWorkEventHandler(tw_DoWork);
            tw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(tw_RunWorkerCompleted);
            tw.WorkerReportsProgress = isWorkerReportsProgress;
            // The worker is registered with the manager before it starts running.
            tw.AddToManager();
            tw.RunWorkerAsync();
        }

        public static void CreateTaskWorker(Control c, bool isRunBackground, string name,
            bool isWorkerReportsProgress,
           System.ComponentModel.DoWorkEventHandler tw_DoWork, System.ComponentModel.RunWorkerCompletedEventHandler tw_RunWorkerCompleted)
        {
            // Same steps as the page overload, with the worker bound to a control instead.
            TaskWorker tw = new TaskWorker(c, isRunBackground, name);

            tw.DoWork += new System.ComponentModel.DoWorkEventHandler(tw_DoWork);
            tw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(tw_RunWorkerCompleted);
            tw.WorkerReportsProgress = isWorkerReportsProgress;
            tw.AddToManager();
            tw.RunWorkerAsync();
        }
    }
}
